/*
 * A small borderless dialog that asks for a number, starting at "1", in a text box set to numeric
 * input mode. The caller reads the number from the public textBox1 after the dialog closes. Return
 * or F1 closes the dialog with OK and F2 closes it with Cancel. Left and Right move a
 * one-character selection over the digits, and Up and Down count the selected digits up or down
 * with wraparound. The input mode is put back to Default when the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace nya
{
	public class Form9 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		/// <summary>
		/// Public so that the caller can read the entered number once ShowDialog returns.
		/// </summary>
		public System.Windows.Forms.TextBox textBox1;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで修正しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(4, 41);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(67, 20);
            this.button1.TabIndex = 1;
            this.button1.Text = "実行";
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(76, 41);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(67, 20);
            this.button2.TabIndex = 2;
            this.button2.Text = "キャンセル";
            // 
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.textBox1.Location = new System.Drawing.Point(7, 10);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(135, 24);
            this.textBox1.TabIndex = 3;
            this.textBox1.Text = "1";
            this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            // 
            // Form9
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Highlight;
            this.ClientSize = new System.Drawing.Size(150, 70);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "Form9";
            this.Text = "ジャンプ";
            this.Closed += new System.EventHandler(this.Form9_Closed);
            this.Load += new System.EventHandler(this.Form9_Load);
            this.ResumeLayout(false);

		}
		#endregion

		public Form9()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
            // Numeric mode makes the device keyboard enter digits. Form9_Closed sets it back to
            // Default.
            Microsoft.WindowsCE.Forms.InputModeEditor.SetInputMode(textBox1, Microsoft.WindowsCE.Forms.InputMode.Numeric);
		}

        private void Form9_Load(object sender, System.EventArgs e)
        {
            // An empty box is reset to "1". All text is selected so that typing replaces it and
            // Up/Down act on every digit.
            if (textBox1.Text == "") textBox1.Text = "1";
            textBox1.SelectAll();
            textBox1.Focus();
        }

        private void textBox1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Characters that are neither digits nor control characters are swallowed. Backspace
            // and the other control characters still reach the box, and carriage return closes the
            // dialog with OK.
            if ((e.KeyChar < '0' || e.KeyChar > '9') && !char.IsControl(e.KeyChar)) e.Handled = true;
            else if (e.KeyChar == '\r' || e.KeyChar == '\r')
            {
                e.Handled = true;
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void textBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if ( e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                DialogResult = DialogResult.OK;
                Close();
            }
            else if (e.KeyCode == Keys.Up)
            {
                numUPDN(1);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Down)
            {
                numUPDN(-1);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Left)
            {
                numLeft();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Right)
            {
                numRight();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.F1)
            {
                e.Handled = true;
                DialogResult = DialogResult.OK;
                Close();
            }
            else if (e.KeyCode == Keys.F2)
            {
                e.Handled = true;
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        /// <summary>
        /// Treats the selected digits as one number. The new value wraps within the width of the
        /// selection and is written back zero-padded. For example, with "07" selected, +1 gives
        /// "08", and with "99" selected, +1 becomes 100, which is over mx = 99, so it wraps to
        /// "00". With no selection nothing changes. Text that is not numeric makes Convert throw,
        /// the exception is caught, and the text is left as it was.
        /// </summary>
        private void numUPDN(int c)
        {
            int sb = textBox1.SelectionStart;
            if (textBox1.SelectionLength > 0)
            {
                try
                {
                    int num = Convert.ToInt32(textBox1.SelectedText);
                    int mx = textBox1.SelectionLength;
                    mx = (int)Math.Pow(10, mx) - 1;
                    string fmt = "";
                    for(int i=0;i< textBox1.SelectionLength; i++) {
                        fmt += "0";
                    }
                    num += c;
                    if (num < 0) num = mx;
                    else if (num > mx) num = 0;
                    string sn = num.ToString(fmt);
                    textBox1.SelectedText = sn;
                    textBox1.SelectionStart = sb;
                    // The replaced digits are selected again, so repeated presses keep stepping
                    // the same field.
                    textBox1.SelectionLength = sn.Length ;
                }
                catch { }
            }
        }

        /// <summary>
        /// Moves a one-character selection one place right. For "12" with the start at 1, the start
        /// moves to 2, which is the end. The next press then appends a "0", giving "120", and
        /// selects that new digit.
        /// </summary>
        private void numRight()
        {
            int sp = textBox1.SelectionStart;
            if (sp < textBox1.Text.Length)
            {
                sp += 1;
                textBox1.SelectionStart = sp;
                textBox1.SelectionLength = 1;
            }
            else
            {
                sp = textBox1.Text.Length;
                textBox1.SelectionStart = sp;
                textBox1.SelectionLength = 0;
                textBox1.SelectedText = "0";
                textBox1.SelectionStart = sp;
                textBox1.SelectionLength = 1;
            }
        }

        /// <summary>
        /// Moves a one-character selection one place left, first clamping a start that lies beyond
        /// the text. From position 0 the whole text is selected instead, and an empty box is reset
        /// to "1" and selected.
        /// </summary>
        private void numLeft()
        {
            int sp = textBox1.SelectionStart;
            if (textBox1.Text.Length < sp) sp = textBox1.Text.Length;
            sp -= 1;
            if (sp >= 0)
            {
                if (textBox1.Text.Length > sp)
                {
                    textBox1.SelectionStart = sp;
                    textBox1.SelectionLength = 1;
                }
                else
                {
                    textBox1.Text = "1";
                    textBox1.SelectAll();
                }
            }
            else
            {
                if (textBox1.Text.Length > 0)
                {
                    textBox1.SelectionStart = 0;
                    textBox1.SelectionLength = textBox1.Text.Length;
                }
                else
                {
                    textBox1.Text = "1";
                    textBox1.SelectAll();
                }
            }
        }

        private void Form9_Closed(object sender, System.EventArgs e)
        {
            // Undoes the numeric input mode set in the constructor so that it does not carry over
            // to other input.
            Microsoft.WindowsCE.Forms.InputModeEditor.SetInputMode(textBox1, Microsoft.WindowsCE.Forms.InputMode.Default);
        }
	}
}
