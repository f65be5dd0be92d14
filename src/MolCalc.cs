/*
 * A Windows Forms window with two tabs: a calculator that solves for one of weight (mg),
 * concentration (mM), volume (mL) or molecular weight (g/mol) from the other three, and a
 * molar-mass tab that reads a chemical formula or keyword. On the first tab, choosing a mode runs
 * setunits, which relabels the boxes and refills them from the stored MW, C, V and Wt fields. It
 * then runs calculate, which reads textBox1 to textBox3, writes the result to textBox4 and stores
 * all four values back. Editing an input box recalculates through TextBoxChanged, and the
 * finishsetup flag keeps calculate idle while setunits rewrites the boxes. On the second tab,
 * Enter or the GO button runs RunParsing, which looks up symbols and weights in the tables built
 * by GetPeriodic and GetKeywords.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;


namespace molcalc
{
	public partial class MolCalc : System.Windows.Forms.Form
	{
		/// <summary>
		/// Its SelectedIndex (0 Weight, 1 Concentration, 2 Volume, 3 Molecular Weight) is the mode
		/// that setunits and calculate switch on.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.TabControl TabControl1;
		private System.Windows.Forms.TabPage TabPage1;
		private System.Windows.Forms.TabPage TabPage2;
		/// <summary>
		/// textBox1 to textBox3 are the three inputs for the current mode and textBox4 shows the
		/// result; label1 to label4 beside them show units, and label5 to label7 above the inputs
		/// name them.
		/// </summary>
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.TextBox textBox4;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		/// <summary>
		/// listboxMW, AnswerMW, textBoxMW, labelMW and buttonMWGo make up the MWeight tab that
		/// RunParsing reads and writes.
		/// </summary>
		private System.Windows.Forms.ListBox listboxMW;
		private System.Windows.Forms.TextBox AnswerMW;
		private System.Windows.Forms.TextBox textBoxMW;
		private System.Windows.Forms.Label labelMW;
		
		private System.Windows.Forms.Button buttonMWGo;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Unit factor used by calculate: 0.001 in the Weight mode, which multiplies, and 1000 in
		/// the other three, which divide.
		/// </summary>
		private double recalc_units;
		/// <summary>
		/// Last known value of each quantity, written by calculate and read by setunits so values
		/// carry over when the mode changes and the boxes swap places; all start at zero.
		/// </summary>
		private double MW;
		private double V;
		private double C;
		private double Wt;

		/// <summary>
		/// While false, calculate returns without doing anything, so the TextChanged events fired
		/// by setunits' own writes cannot read half-updated boxes back into the fields.
		/// </summary>
		private bool finishsetup;

		public MolCalc()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Windows Forms runs its UI on a single-threaded apartment thread; Application.Run shows
		/// the form and returns when it closes.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new MolCalc());
		}

		/// <summary>
		/// Creates and places the controls of both tabs and attaches their handlers; a missing
		/// molcalc.ico in the working directory is ignored. The closing calculate() call does
		/// nothing because finishsetup is still false, then setunits(0) replaces the initial "0.1"
		/// texts with the zeroed fields and sets finishsetup, after which edits recalculate.
		/// </summary>
		private void InitializeComponent()
		{
			this.TabControl1 = new System.Windows.Forms.TabControl();
			this.TabPage1 = new System.Windows.Forms.TabPage();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.textBox4 = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			this.TabControl1.SuspendLayout();
			this.TabPage1.SuspendLayout();

			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(190, 66);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(35, 30);
			this.label1.TabIndex = 5;
			this.label1.Text = "label1";
			this.label1.Font=new System.Drawing.Font(this.label1.Font.Name, 13, this.label1.Font.Style);

			this.textBox1.Location = new System.Drawing.Point(20, 66);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(150, 30);
			this.textBox1.TabIndex = 5;
			this.textBox1.Text = "0.1";
			this.textBox1.Font=new System.Drawing.Font(this.textBox1.Font.Name, 13, this.textBox1.Font.Style);

			this.textBox1.KeyPress+=new System.Windows.Forms.KeyPressEventHandler(this.TextKeyPress);
	
			this.textBox1.BorderStyle=System.Windows.Forms.BorderStyle.None;

			this.textBox1.TextAlign=System.Windows.Forms.HorizontalAlignment.Left;

			this.textBox1.TextChanged+=new System.EventHandler(this.TextBoxChanged);
			this.textBox1.Enter+=new System.EventHandler(this.TextBoxChanged);

			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(190, 116);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(35, 30);
			this.label2.TabIndex = 6;
			this.label2.Text = "label2";
			this.label2.Font=new System.Drawing.Font(this.label1.Font.Name, 13, this.label1.Font.Style);
			
			this.textBox2.Location = new System.Drawing.Point(20, 116);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(150, 30);
			this.textBox2.TabIndex = 6;
			this.textBox2.Text = "0.1";
			this.textBox2.TextAlign=System.Windows.Forms.HorizontalAlignment.Left;

			this.textBox2.TextChanged+=new System.EventHandler(this.TextBoxChanged);
			this.textBox2.Enter+=new System.EventHandler(this.TextBoxChanged);

			this.textBox2.Font=new System.Drawing.Font(this.textBox2.Font.Name, 13, this.textBox2.Font.Style);
			this.textBox2.KeyPress+=new System.Windows.Forms.KeyPressEventHandler(this.TextKeyPress);

			this.textBox2.BorderStyle=System.Windows.Forms.BorderStyle.None;
		
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(190, 166);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(35, 30);
			this.label3.TabIndex = 3;
			this.label3.Text = "label3";
			this.label3.Font=new System.Drawing.Font(this.label1.Font.Name, 13, this.label1.Font.Style);

			this.textBox3.Location = new System.Drawing.Point(20, 166);
			this.textBox3.Name = "textBox3";
			this.textBox3.Size = new System.Drawing.Size(150, 30);
			this.textBox3.TabIndex = 7;
			this.textBox3.Text = "0.1";
			this.textBox3.TextAlign=System.Windows.Forms.HorizontalAlignment.Left;

			this.textBox3.TextChanged+=new System.EventHandler(this.TextBoxChanged);
			this.textBox3.Enter+=new System.EventHandler(this.TextBoxChanged);
			this.textBox3.Font=new System.Drawing.Font(this.textBox3.Font.Name, 13, this.textBox3.Font.Style);
			this.textBox3.KeyPress+=new System.Windows.Forms.KeyPressEventHandler(this.TextKeyPress);

			this.textBox3.BorderStyle=System.Windows.Forms.BorderStyle.None;

			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(190, 236);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(35, 30);
			this.label4.TabIndex = 4;
			this.label4.Text = "label4";
			this.label4.Font=new System.Drawing.Font(this.label1.Font.Name, 13, this.label1.Font.Style);

			this.textBox4.Location = new System.Drawing.Point(20, 236);
			this.textBox4.Name = "textBox4";
			this.textBox4.Size = new System.Drawing.Size(150, 30);
			this.textBox4.TabIndex = 8;
			this.textBox4.Text = "????";
			this.textBox4.Font=new System.Drawing.Font(this.textBox4.Font.Name, 13, this.textBox4.Font.Style);
			this.textBox4.KeyPress+=new System.Windows.Forms.KeyPressEventHandler(this.TextKeyPress);

			this.textBox4.BorderStyle=System.Windows.Forms.BorderStyle.None;

			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(25, 51);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(150, 13);
			this.label5.TabIndex = 9;
			this.label5.Text = "label5";

			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(25, 101);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(150, 13);
			this.label6.TabIndex = 10;
			this.label6.Text = "label6";

			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(25, 151);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(150, 13);
			this.label7.TabIndex = 11;
			this.label7.Text = "label7";

			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(0, 201);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(150, 13);
			this.label8.TabIndex = 12;
			this.label8.Text = "===============";

			this.label8.Font=new System.Drawing.Font(this.label8.Font.Name, 15, this.label8.Font.Style);



			// 
			// TabPage1
			// 
	
			this.TabPage1.Controls.Add(this.label8);
			this.TabPage1.Controls.Add(this.label7);
			this.TabPage1.Controls.Add(this.label6);
			this.TabPage1.Controls.Add(this.label5);

			this.TabPage1.Controls.Add(this.textBox4);
			this.TabPage1.Controls.Add(this.textBox3);
			this.TabPage1.Controls.Add(this.textBox2);
			this.TabPage1.Controls.Add(this.textBox1);
			this.TabPage1.Controls.Add(this.label4);
			this.TabPage1.Controls.Add(this.label3);
			this.TabPage1.Controls.Add(this.label2);
			this.TabPage1.Controls.Add(this.label1);
			this.TabPage1.Controls.Add(this.comboBox1);
	
			this.TabPage1.Text = "Calculator";

			// 
			// comboBox1
			// 
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.Items.AddRange(new object[] {"Weight","Concentration","Volume","Molecular Weight"});
			this.comboBox1.Location = new System.Drawing.Point(20, 16);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(260, 30);
			this.comboBox1.TabIndex = 0;
			this.comboBox1.Text = "Weight";
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Font=new System.Drawing.Font(this.comboBox1.Font.Name, 13, this.comboBox1.Font.Style);

			this.comboBox1.FlatStyle = FlatStyle.Flat;


			this.TabPage1.BackColor =System.Drawing.Color.FromArgb(218,218,255);
			this.TabPage1.BorderStyle=System.Windows.Forms.BorderStyle.None;




		
			this.TabPage2 = new System.Windows.Forms.TabPage();
			this.TabPage2.SuspendLayout();

			this.textBoxMW = new System.Windows.Forms.TextBox();
			this.labelMW = new System.Windows.Forms.Label();

			this.listboxMW =new System.Windows.Forms.ListBox();
			this.AnswerMW =new System.Windows.Forms.TextBox();
			this.buttonMWGo = new System.Windows.Forms.Button();

			this.labelMW.AutoSize = true;
			this.labelMW.Location = new System.Drawing.Point(20, 10);
			this.labelMW.Name = "labelMW";
			this.labelMW.Size = new System.Drawing.Size(258, 13);
			this.labelMW.TabIndex = 12;
			this.labelMW.Text = "Type Formula or Keyword";
			this.labelMW.Font=new System.Drawing.Font(this.labelMW.Font.Name, 13, this.labelMW.Font.Style);




			this.textBoxMW.Location = new System.Drawing.Point(20, 45);
			this.textBoxMW.Name = "textBoxMW";
			this.textBoxMW.Size = new System.Drawing.Size(198, 30);
			this.textBoxMW.TabIndex = 1;
			this.textBoxMW.Text = "C2H5OH";
			this.textBoxMW.Font=new System.Drawing.Font(this.textBox2.Font.Name, 13, this.textBox2.Font.Style);

			this.textBoxMW.KeyPress+=new System.Windows.Forms.KeyPressEventHandler(this.TextKeyPress);
			this.textBoxMW.KeyDown+=new System.Windows.Forms.KeyEventHandler(this.TextMWKey);

			this.textBoxMW.TextAlign=System.Windows.Forms.HorizontalAlignment.Left;

			this.textBoxMW.BorderStyle=System.Windows.Forms.BorderStyle.None;





			this.buttonMWGo.Location = new System.Drawing.Point(218, 41);
			this.buttonMWGo.Name = "buttonMWGo";
			this.buttonMWGo.Size = new System.Drawing.Size(60, 30);
			this.buttonMWGo.TabIndex = 1;
			this.buttonMWGo.Text = "GO";
			this.buttonMWGo.Font=new System.Drawing.Font(this.buttonMWGo.Font.Name, 10, System.Drawing.FontStyle.Bold);
			this.buttonMWGo.KeyUp+=new KeyEventHandler(this.TextMWKey);
			this.buttonMWGo.MouseUp+=new MouseEventHandler(this.ButtonMWUp);


			
			this.AnswerMW.Location = new System.Drawing.Point(20, 95);
			this.AnswerMW.Name = "AnswerMW";
			this.AnswerMW.Size = new System.Drawing.Size(258, 30);
			this.AnswerMW.TabIndex = 1;
			this.AnswerMW.Text = ":-D";
			this.AnswerMW.KeyPress+=new System.Windows.Forms.KeyPressEventHandler(this.TextKeyPress);
			this.AnswerMW.TextAlign=System.Windows.Forms.HorizontalAlignment.Left;
			this.AnswerMW.Font=new System.Drawing.Font(this.textBox2.Font.Name, 13, this.textBox2.Font.Style);

			this.AnswerMW.BorderStyle=System.Windows.Forms.BorderStyle.None;

			this.listboxMW.Location = new System.Drawing.Point(20, 125);
			this.listboxMW.Name = "listboxMW";
			this.listboxMW.Size = new System.Drawing.Size(258, 135);
			this.listboxMW.TabIndex = 1;
			this.listboxMW.Text = "0.1";
			this.listboxMW.Font=new System.Drawing.Font(this.textBox2.Font.Name, 11, this.textBox2.Font.Style);
			this.listboxMW.BorderStyle=System.Windows.Forms.BorderStyle.None;
		
	
			this.TabPage2.Controls.Add(this.buttonMWGo);
			this.TabPage2.Controls.Add(this.listboxMW);
			this.TabPage2.Controls.Add(this.AnswerMW);
			this.TabPage2.Controls.Add(this.textBoxMW);
			this.TabPage2.Controls.Add(this.labelMW);
			this.TabPage2.BackColor =System.Drawing.Color.FromArgb(244,240,170);
			this.TabPage2.Text = "MWeight";
			// 
			// TabControl1
			// 
			this.TabControl1.Controls.Add(this.TabPage1);
			this.TabControl1.Controls.Add(this.TabPage2);
			this.TabControl1.Location = new System.Drawing.Point(0, 0);
			this.TabControl1.Size = new System.Drawing.Size(300, 300);
			this.TabControl1.Appearance= TabAppearance.FlatButtons;
			this.TabControl1.BackColor = System.Drawing.Color.FromArgb(218,218,255);

			// 
			// MolCalc
			// 
			this.Text = "MolCalc";
			this.MaximizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	
			this.ClientSize = new System.Drawing.Size(300, 300);
  this.Controls.Add(TabControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.BackColor =System.Drawing.Color.FromArgb(218,218,255);

			try
			{
				Icon =  new System.Drawing.Icon(@"molcalc.ico");
			}
			catch (FileNotFoundException)
			{}
			this.Name = "MolCalc";
			this.ResumeLayout(false);
			this.PerformLayout();
			calculate();
			setunits(0);
		}
		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int mode = comboBox1.SelectedIndex;
			// setunits must run first so the boxes hold the new mode's layout before calculate
			// reads them.
			setunits(mode);
			calculate();

		}
		private void TextBoxChanged(object sender, System.EventArgs e)
		{
			double value;
			// Only text that parses as a double triggers a recalculation; otherwise the box turns
			// red and textBox4 keeps its last result. This also runs when a box gains focus.
			if (System.Double.TryParse( ((TextBox)sender).Text, out value))
			{
				calculate();
				((TextBox)sender).BackColor = Color.White;

			}
			else
			{
				((TextBox)sender).BackColor = Color.PaleVioletRed;

			}
		}
		private void TextMWKey(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Hooked to KeyDown of textBoxMW and KeyUp of the GO button, so Enter in either runs
			// the parser.
			if (e.KeyCode == Keys.Return) RunParsing(); 
		}
		private void TextMW(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled=true;
		}
		private void TextKeyPress(object obj, KeyPressEventArgs e)
		{
			// Marks the Enter character as handled so the text boxes do not process it; the parser
			// is started from the key events in TextMWKey instead.
			if (e.KeyChar == '\r')
			{
				e.Handled = true;
			}
		}
		private void ButtonMWUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Runs on mouse release over the GO button.
			RunParsing();
		}
		/// <summary>
		/// Reads textBoxMW as a keyword or a formula, shows the weight in AnswerMW and one line per
		/// element in listboxMW. Groups in parentheses nest: each "(" starts a new table of counts,
		/// and ")" adds it, times the count after it, to the table outside.
		/// </summary>
		private void RunParsing()
		{
			string [] Atoms = null;
			double [] AWeights = null;
			string [] Keywords = null;
			string [] Formulas = null;
			// Both lookup tables are rebuilt on every run.
			GetPeriodic(ref Atoms, ref AWeights);
			GetKeywords(ref Keywords, ref Formulas);

			string formula = textBoxMW.Text.Trim();
			bool keyword = false;
			// The match ignores case, so "Water" becomes "H2O"; any text that is not a keyword is
			// parsed as a formula exactly as typed.
			for (int k = 0; k < Keywords.Length; k++)
			{
				if (String.Compare(formula, Keywords[k], true) == 0)
				{
					formula = Formulas[k];
					keyword = true;
					break;
				}
			}

			// Each stack entry holds a count per element, indexed like Atoms, and the bottom entry
			// collects the whole formula; order keeps elements in first-seen order for the output
			// list.
			System.Collections.Generic.Stack<int[]> groups = new System.Collections.Generic.Stack<int[]>();
			System.Collections.Generic.List<int> order = new System.Collections.Generic.List<int>();
			groups.Push(new int[Atoms.Length]);
			string error = null;
			// An empty entry skips the loop and goes straight to the error display.
			if (formula.Length == 0) error = "Type a formula or keyword";
			int pos = 0;
			while (error == null && pos < formula.Length)
			{
				char c = formula[pos];
				int atom = -1;
				if (c == '(')
				{
					// '(' only opens a new table; the count after the matching ')' is applied when
					// that table is popped.
					groups.Push(new int[Atoms.Length]);
					pos++;
					continue;
				}
				else if (c == ')')
				{
					// Fewer than two tables means there is no open '(' for this ')' to close.
					if (groups.Count < 2)
					{
						error = "Unmatched parenthesis";
						break;
					}
					pos++;
				}
				else if (Char.IsUpper(c))
				{
					// A symbol is one upper-case letter plus at most one lower-case letter, so
					// "Co" is cobalt while "CO" is carbon then oxygen.
					string symbol = c.ToString();
					pos++;
					if (pos < formula.Length && Char.IsLower(formula[pos]))
					{
						symbol += formula[pos];
						pos++;
					}
					// One-letter symbols are stored with a leading space in Atoms, so PadLeft(2)
					// turns "C" into " C" to match.
					atom = Array.IndexOf(Atoms, symbol.PadLeft(2));
					if (atom < 0)
					{
						error = "Unknown element: " + symbol;
						break;
					}
					if (!order.Contains(atom)) order.Add(atom);
				}
				else
				{
					// Anything else stops the parse, including spaces and digits that do not
					// follow an element or ')'.
					error = "Unexpected character: " + c;
					break;
				}

				int count = 0;
				int start = pos;
				// Digits after an element or ')' form its count in decimal; with no digits the
				// count is 1, so "OH" counts one O and one H.
				while (pos < formula.Length && formula[pos] >= '0' && formula[pos] <= '9')
				{
					count = count * 10 + (formula[pos] - '0');
					pos++;
				}
				if (pos == start) count = 1;

				// For Ca(OH)2: Ca adds 1 to the outer table, O and H add 1 each to the inner one,
				// and ')' pops it and adds 1×2 of each, giving Ca 1, O 2, H 2.
				if (atom >= 0)
				{
					groups.Peek()[atom] += count;
				}
				else
				{
					int[] inner = groups.Pop();
					for (int i = 0; i < inner.Length; i++) groups.Peek()[i] += inner[i] * count;
				}
			}
			// A table still open after the last character means a '(' was never closed.
			if (error == null && groups.Count > 1) error = "Unmatched parenthesis";

			listboxMW.Items.Clear();
			// On error the list stays empty and the message takes the place of the weight.
			if (error != null)
			{
				AnswerMW.Text = error;
				textBoxMW.BackColor = Color.PaleVioletRed;
				return;
			}

			int[] counts = groups.Peek();
			double weight = 0;
			// The weight is the sum of count × atomic weight; for C2H5OH the counts are C 2, H 6,
			// O 1, so 2×12.0107 + 6×1.00794 + 15.9994 = 46.06844, shown as 46.0684 g/mol.
			foreach (int a in order) weight += counts[a] * AWeights[a];
			// For a keyword, the first list line shows the formula it stands for.
			if (keyword) listboxMW.Items.Add(formula);
			foreach (int a in order)
			{
				// Each line gives symbol, count and mass percent to two places; for ethanol carbon
				// is 100 × 24.0214 / 46.06844, so the line reads "C 2   52.14 %".
				listboxMW.Items.Add(Atoms[a].Trim() + " " + counts[a].ToString() + "   " + Math.Round(100 * counts[a] * AWeights[a] / weight, 2).ToString() + " %");
			}
			AnswerMW.Text = Math.Round(weight, 4).ToString() + " g/mol";
			textBoxMW.BackColor = Color.White;
		}
		/// <summary>
		/// Builds parallel arrays of the keywords that RunParsing knows, each paired with its
		/// formula. Keywords are matched without regard to case.
		/// </summary>
		private void GetKeywords(ref string [] Keywords, ref string [] Formulas)
		{
			// The arrays are matched by index, so a new keyword needs an entry at the same index
			// in both and a larger size for each.
			Keywords = new string[13];
			Formulas = new string[13];

			Keywords[0]="water";
			Formulas[0]="H2O";
			Keywords[1]="ethanol";
			Formulas[1]="C2H5OH";
			Keywords[2]="methanol";
			Formulas[2]="CH3OH";
			Keywords[3]="glucose";
			Formulas[3]="C6H12O6";
			Keywords[4]="sucrose";
			Formulas[4]="C12H22O11";
			Keywords[5]="glycerol";
			Formulas[5]="C3H8O3";
			Keywords[6]="urea";
			Formulas[6]="CH4N2O";
			Keywords[7]="glycine";
			Formulas[7]="C2H5NO2";
			Keywords[8]="tris";
			Formulas[8]="C4H11NO3";
			Keywords[9]="hepes";
			Formulas[9]="C8H18N2O4S";
			Keywords[10]="edta";
			Formulas[10]="C10H16N2O8";
			Keywords[11]="sds";
			Formulas[11]="C12H25NaO4S";
			Keywords[12]="dtt";
			Formulas[12]="C4H10O2S2";
		}
		private void GetPeriodic(ref string [] Atoms, ref double [] AWeights )
		{

			// Atoms and AWeights are parallel arrays; one-letter symbols carry a leading space so
			// every entry is two characters, which the PadLeft(2) lookup in RunParsing relies on.
			Atoms = new string[109];
			AWeights = new double[109];

			Atoms[0]=" H";
			AWeights[0]=1.00794;
			Atoms[1]="He";
			AWeights[1]=4.002602;
			Atoms[2]="Li";
			AWeights[2]=6.941;
			Atoms[3]="Be";
			AWeights[3]=9.012182;
			Atoms[4]=" B";
			AWeights[4]=10.811;
			Atoms[5]=" C";
			AWeights[5]=12.0107;
			Atoms[6]=" N";
			AWeights[6]=14.0067;
			Atoms[7]=" O";
			AWeights[7]=15.9994;
			Atoms[8]=" F";
			AWeights[8]=18.9984032;
			Atoms[9]="Ne";
			AWeights[9]=20.1797;
			Atoms[10]="Na";
			AWeights[10]=22.98977;
			Atoms[11]="Mg";
			AWeights[11]=24.305;
			Atoms[12]="Al";
			AWeights[12]=26.981538;
			Atoms[13]="Si";
			AWeights[13]=28.0855;
			Atoms[14]=" P";
			AWeights[14]=30.973761;
			Atoms[15]=" S";
			AWeights[15]=32.065;
			Atoms[16]="Cl";
			AWeights[16]=35.453;
			Atoms[17]="Ar";
			AWeights[17]=39.948;
			Atoms[18]=" K";
			AWeights[18]=39.0983;
			Atoms[19]="Ca";
			AWeights[19]=40.078;
			Atoms[20]="Sc";
			AWeights[20]=44.95591;
			Atoms[21]="Ti";
			AWeights[21]=47.867;
			Atoms[22]=" V";
			AWeights[22]=50.9415;
			Atoms[23]="Cr";
			AWeights[23]=51.9961;
			Atoms[24]="Mn";
			AWeights[24]=54.938049;
			Atoms[25]="Fe";
			AWeights[25]=55.845;
			Atoms[26]="Co";
			AWeights[26]=58.9332;
			Atoms[27]="Ni";
			AWeights[27]=58.6934;
			Atoms[28]="Cu";
			AWeights[28]=63.546;
			Atoms[29]="Zn";
			AWeights[29]=65.409;
			Atoms[30]="Ga";
			AWeights[30]=69.723;
			Atoms[31]="Ge";
			AWeights[31]=72.64;
			Atoms[32]="As";
			AWeights[32]=74.9216;
			Atoms[33]="Se";
			AWeights[33]=78.96;
			Atoms[34]="Br";
			AWeights[34]=79.904;
			Atoms[35]="Kr";
			AWeights[35]=83.798;
			Atoms[36]="Rb";
			AWeights[36]=85.4678;
			Atoms[37]="Sr";
			AWeights[37]=87.62;
			Atoms[38]=" Y";
			AWeights[38]=88.90585;
			Atoms[39]="Zr";
			AWeights[39]=91.224;
			Atoms[40]="Nb";
			AWeights[40]=92.90638;
			Atoms[41]="Mo";
			AWeights[41]=95.94;
			Atoms[42]="Tc";
			AWeights[42]=98.0;
			Atoms[43]="Ru";
			AWeights[43]=101.07;
			Atoms[44]="Rh";
			AWeights[44]=102.9055;
			Atoms[45]="Pd";
			AWeights[45]=106.42;
			Atoms[46]="Ag";
			AWeights[46]=107.8682;
			Atoms[47]="Cd";
			AWeights[47]=112.411;
			Atoms[48]="In";
			AWeights[48]=114.818;
			Atoms[49]="Sn";
			AWeights[49]=118.71;
			Atoms[50]="Sb";
			AWeights[50]=121.76;
			Atoms[51]="Te";
			AWeights[51]=127.6;
			Atoms[52]=" I";
			AWeights[52]=126.90447;
			Atoms[53]="Xe";
			AWeights[53]=131.293;
			Atoms[54]="Cs";
			AWeights[54]=132.90545;
			Atoms[55]="Ba";
			AWeights[55]=137.327;
			Atoms[56]="La";
			AWeights[56]=138.9055;
			Atoms[57]="Ce";
			AWeights[57]=140.116;
			Atoms[58]="Pr";
			AWeights[58]=140.90765;
			Atoms[59]="Nd";
			AWeights[59]=144.24;
			Atoms[60]="Pm";
			AWeights[60]=145.0;
			Atoms[61]="Sm";
			AWeights[61]=150.36;
			Atoms[62]="Eu";
			AWeights[62]=151.964;
			Atoms[63]="Gd";
			AWeights[63]=157.25;
			Atoms[64]="Tb";
			AWeights[64]=158.92534;
			Atoms[65]="Dy";
			AWeights[65]=162.5;
			Atoms[66]="Ho";
			AWeights[66]=164.93032;
			Atoms[67]="Er";
			AWeights[67]=167.259;
			Atoms[68]="Tm";
			AWeights[68]=168.93421;
			Atoms[69]="Yb";
			AWeights[69]=173.04;
			Atoms[70]="Lu";
			AWeights[70]=174.967;
			Atoms[71]="Hf";
			AWeights[71]=178.49;
			Atoms[72]="Ta";
			AWeights[72]=180.9479;
			Atoms[73]=" W";
			AWeights[73]=183.84;
			Atoms[74]="Re";
			AWeights[74]=186.207;
			Atoms[75]="Os";
			AWeights[75]=190.23;
			Atoms[76]="Ir";
			AWeights[76]=192.217;
			Atoms[77]="Pt";
			AWeights[77]=195.078;
			Atoms[78]="Au";
			AWeights[78]=196.96655;
			Atoms[79]="Hg";
			AWeights[79]=200.59;
			Atoms[80]="Tl";
			AWeights[80]=204.3833;
			Atoms[81]="Pb";
			AWeights[81]=207.2;
			Atoms[82]="Bi";
			AWeights[82]=208.98038;
			Atoms[83]="Po";
			AWeights[83]=209.0;
			Atoms[84]="At";
			AWeights[84]=210.0;
			Atoms[85]="Rn";
			AWeights[85]=222.0;
			Atoms[86]="Fr";
			AWeights[86]=223.0;
			Atoms[87]="Ra";
			AWeights[87]=226.0;
			Atoms[88]="Ac";
			AWeights[88]=227.0;
			Atoms[89]="Th";
			AWeights[89]=232.0381;
			Atoms[90]="Pa";
			AWeights[90]=231.03588;
			Atoms[91]=" U";
			AWeights[91]=238.02891;
			Atoms[92]="Np";
			AWeights[92]=237.0;
			Atoms[93]="Pu";
			AWeights[93]=244.0;
			Atoms[94]="Am";
			AWeights[94]=243.0;
			Atoms[95]="Cm";
			AWeights[95]=247.0;
			Atoms[96]="Bk";
			AWeights[96]=247.0;
			Atoms[97]="Cf";
			AWeights[97]=251.0;
			Atoms[98]="Es";
			AWeights[98]=252.0;
			Atoms[99]="Fm";
			AWeights[99]=257.0;
			Atoms[100]="Md";
			AWeights[100]=258.0;
			Atoms[101]="No";
			AWeights[101]=259.0;
			Atoms[102]="Lr";
			AWeights[102]=262.0;
			Atoms[103]="Rf";
			AWeights[103]=261.0;
			Atoms[104]="Db";
			AWeights[104]=262.0;
			Atoms[105]="Sg";
			AWeights[105]=266.0;
			Atoms[106]="Hs";
			AWeights[106]=264.0;
			Atoms[107]="Bh";
			AWeights[107]=277.0;
			Atoms[108]="Mt";
			AWeights[108]=268.0;
		}
		private void setunits(int mode)
		{
			finishsetup=false;
			// Each mode puts the three known quantities in textBox1 to textBox3 and the unknown in
			// textBox4, all filled from the stored fields, and sets the unit factor calculate
			// needs.
			switch(mode)
			{
				case 0:
					label1.Text = "g/mol, Da";
					textBox1.Text = MW.ToString();
					label2.Text = "mM";
					textBox2.Text = C.ToString();
					label3.Text = "mL";
					textBox3.Text = V.ToString();
					label4.Text = "mg";
					textBox4.Text = Wt.ToString();
					recalc_units = 0.001;
					label5.Text = "Molecular Weight";
					label6.Text = "Concentration";
					label7.Text = "Volume";
					break;
				case 1:
					label1.Text = "g/mol, Da";
					textBox1.Text = MW.ToString();
					label2.Text = "mg";
					textBox2.Text = Wt.ToString();
					label3.Text = "mL";
					textBox3.Text = V.ToString();
					label4.Text = "mM";
					textBox4.Text = C.ToString();
					recalc_units = 1000;
					label5.Text = "Molecular Weight";
					label6.Text = "Weight";
					label7.Text = "Volume";
					break;
				case 2:
					label1.Text = "g/mol, Da";
					textBox1.Text = MW.ToString();
					label2.Text = "mg";
					textBox2.Text = Wt.ToString();
					label3.Text = "mM";
					textBox3.Text = C.ToString();
					label4.Text = "mL";
					textBox4.Text = V.ToString();
					recalc_units = 1000;
					label5.Text = "Molecular Weight";
					label6.Text = "Weight";
					label7.Text = "Concentration";
					break;
				case 3:
					label1.Text = "mM";
					textBox1.Text = C.ToString();
					label2.Text = "mg";
					textBox2.Text = Wt.ToString();
					label3.Text = "mL";
					textBox3.Text = V.ToString();
					label4.Text = "g/mol";
					textBox4.Text = MW.ToString();
					recalc_units = 1000;
					label5.Text = "Concentration";
					label6.Text = "Weight";
					label7.Text = "Volume";
					break;
					

			}
			finishsetup=true;
		}

		private void calculate()
		{
			if (finishsetup==true)
			{
				double value1, value2, value3, answer = 0;
				int mode;
				// The mode must match the layout setunits last applied; a SelectedIndex outside 0
				// to 3 matches no case and leaves answer at 0.
				mode = comboBox1.SelectedIndex;
				// All three inputs must parse, or nothing changes, textBox4 included. A zero
				// divisor yields Infinity or NaN as the answer, not an exception.
				if ((double.TryParse(textBox1.Text, out value1)) &&
					(double.TryParse(textBox2.Text, out value2)) &&
					(double.TryParse(textBox3.Text, out value3)))
				{
					switch(mode)
					{
						// mg = 0.001 × mM × g/mol × mL; for 10 mM of a 100 g/mol compound in 2 mL,
						// 0.001 × 10 × 100 × 2 = 2 mg.
						case 0: //Weight
							answer= recalc_units* (value2*value1*value3);
							MW=value1;
							C=value2;
							V=value3;
							Wt=answer;
							break;
						// Here textBox2 holds the weight in mg.
						// Concentration in mM = 1000 × mg / (g/mol) / mL. For example, 1000 × 10 /
						// 100 / 1 = 100 mM.
						case 1: //Concentration
							answer=recalc_units* (value2/value1/value3);
							MW=value1;
							Wt=value2;
							V=value3;
							C = answer;
							break;
						// mL = 1000 × mg / (g/mol) / mM; for example 1000 × 10 / 100 / 100 = 1 mL.
						case 2: //Volume
							answer= recalc_units*(value2/value1/value3);
							MW=value1;
							Wt=value2;
							C=value3;
							V = answer;
							break;
						case 3: //Mw
							// Here textBox1 holds the concentration: g/mol = 1000 × mg / mM / mL,
							// so 1000 × 10 / 100 / 1 = 100 g/mol.
							answer= recalc_units*(value2/value1/value3);
							C=value1;
							Wt=value2;
							V=value3;
							MW = answer;
							break;
					}
					// Writing textBox4 starts no recalculation, since only textBox1 to textBox3
					// have a TextChanged handler.
					textBox4.Text = answer.ToString();
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Releases the container's components only when disposing; the base form then releases
			// its own resources in both cases.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
