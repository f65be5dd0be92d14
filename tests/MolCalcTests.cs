/*
 * Each test drives a MolCalc form from outside, reaching its private controls and handlers by name
 * through reflection. A test sets text in the form's boxes and then reads what the form wrote to
 * its result box and list. Parse feeds in a formula as if it were typed and Return pressed. Every
 * form sits in a using block, so it is disposed when the test ends.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace molcalc.Tests
{
	// One class: Mono's Windows Forms wants every form on one thread.
	public class MolCalcTests
	{
		static T Get<T>(MolCalc form, string name)
		{
			// GetField returns null for a wrong name, so a typo fails here with a
			// NullReferenceException, and a wrong T fails with an InvalidCastException.
			return (T)typeof(MolCalc).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		static void Call(MolCalc form, string name, params object[] args)
		{
			// Invoke wraps any exception the handler throws in a TargetInvocationException.
			typeof(MolCalc).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
		}

		static MolCalc Parse(string text)
		{
			MolCalc form = new MolCalc();
			Get<TextBox>(form, "textBoxMW").Text = text;
			// The form is passed as the sender, along with a Return key event.
			Call(form, "TextMWKey", form, new KeyEventArgs(Keys.Return));
			return form;
		}

		[Fact]
		public void EachUnknownIsWorkedOutFromTheOtherThree()
		{
			using (MolCalc form = new MolCalc())
			{
				ComboBox mode = Get<ComboBox>(form, "comboBox1");
				TextBox result = Get<TextBox>(form, "textBox4");
				// No button is pressed here, so setting the mode and the three boxes is enough to
				// refill textBox4, and each later mode change recomputes it.
				mode.SelectedIndex = 0;
				Get<TextBox>(form, "textBox1").Text = "100";
				Get<TextBox>(form, "textBox2").Text = "100";
				Get<TextBox>(form, "textBox3").Text = "1";
				Assert.Equal("10", result.Text);
				mode.SelectedIndex = 1;
				Assert.Equal("100", result.Text);
				mode.SelectedIndex = 2;
				Assert.Equal("1", result.Text);
				mode.SelectedIndex = 3;
				Assert.Equal("100", result.Text);
			}
		}

		[Fact]
		public void ABoxThatDoesNotParseTurnsRedAndKeepsTheResult()
		{
			using (MolCalc form = new MolCalc())
			{
				Get<ComboBox>(form, "comboBox1").SelectedIndex = 0;
				Get<TextBox>(form, "textBox1").Text = "100";
				Get<TextBox>(form, "textBox2").Text = "100";
				Get<TextBox>(form, "textBox3").Text = "1";
				TextBox box = Get<TextBox>(form, "textBox2");
				// The bad value must leave the earlier result of 10 in place.
				box.Text = "abc";
				Assert.Equal(Color.PaleVioletRed, box.BackColor);
				Assert.Equal("10", Get<TextBox>(form, "textBox4").Text);
			}
		}

		[Fact]
		public void FormulasGiveTheirWeightAndOneLinePerElement()
		{
			using (MolCalc form = Parse("C2H5OH"))
			{
				Assert.Equal("46.0684 g/mol", Get<TextBox>(form, "AnswerMW").Text);
				ListBox list = Get<ListBox>(form, "listboxMW");
				Assert.Equal(3, list.Items.Count);
				Assert.StartsWith("C 2 ", (string)list.Items[0]);
				// H counts both H5 and the H in OH, which gives 6, and elements appear in the
				// order they are first seen.
				Assert.StartsWith("H 6 ", (string)list.Items[1]);
				Assert.StartsWith("O 1 ", (string)list.Items[2]);
				Assert.Equal(Color.White, Get<TextBox>(form, "textBoxMW").BackColor);
			}
			using (MolCalc form = Parse("Ca(OH)2"))
			{
				Assert.Equal("74.0927 g/mol", Get<TextBox>(form, "AnswerMW").Text);
			}
			using (MolCalc form = new MolCalc())
			{
				Get<TextBox>(form, "textBoxMW").Text = "(NH4)2SO4";
				// Releasing the left mouse button over the button must give the same answer as
				// pressing Return.
				Call(form, "ButtonMWUp", form, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
				Assert.Equal("132.1395 g/mol", Get<TextBox>(form, "AnswerMW").Text);
			}
		}

		[Fact]
		public void AKeywordStandsForItsFormula()
		{
			using (MolCalc form = Parse("Tris"))
			{
				Assert.Equal("121.135 g/mol", Get<TextBox>(form, "AnswerMW").Text);
				// The keyword's formula is shown as the first list line.
				Assert.Equal("C4H11NO3", Get<ListBox>(form, "listboxMW").Items[0]);
			}
		}

		[Theory]
		[InlineData("Xx2", "Unknown element: Xx")]
		[InlineData("", "Type a formula or keyword")]
		[InlineData("Ca(OH2", "Unmatched parenthesis")]
		[InlineData("H2O)", "Unmatched parenthesis")]
		[InlineData("H2-O", "Unexpected character: -")]
		public void AFormulaThatCannotBeReadIsReported(string text, string message)
		{
			using (MolCalc form = Parse(text))
			{
				Assert.Equal(message, Get<TextBox>(form, "AnswerMW").Text);
				// A failed parse must also empty the list.
				Assert.Empty(Get<ListBox>(form, "listboxMW").Items);
				Assert.Equal(Color.PaleVioletRed, Get<TextBox>(form, "textBoxMW").BackColor);
			}
		}
	}
}
