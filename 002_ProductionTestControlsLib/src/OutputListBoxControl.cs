using System.Drawing;
using System.Windows.Forms;

namespace ProductionTestControlsLib
{
	/// <summary>
	/// The output pane: each line is drawn as its e_OUTPUT_HIGHLIGHT_LEVEL says, and the newest
	/// line is kept in view.
	/// </summary>
	public class OutputListBoxControl : UserControl
	{
		private ListBox OutputListBox;

		public OutputListBoxControl()
		{
			OutputListBox = new ListBox();
			OutputListBox.Dock = DockStyle.Fill;
			OutputListBox.IntegralHeight = false;
			OutputListBox.HorizontalScrollbar = true;
			OutputListBox.DrawMode = DrawMode.OwnerDrawFixed;
			OutputListBox.DrawItem += new DrawItemEventHandler(OutputListBox_DrawItem);
			Controls.Add(OutputListBox);
		}

		/// <summary>
		/// One line of the output list and the level it is drawn with.
		/// </summary>
		private class OutputLine
		{
			public string Text;
			public e_OUTPUT_HIGHLIGHT_LEVEL Level;

			public override string ToString()
			{
				return Text;
			}
		}

		public void AddItem(string strText, e_OUTPUT_HIGHLIGHT_LEVEL Level)
		{
			OutputLine Line = new OutputLine();
			Line.Text = strText;
			Line.Level = Level;
			OutputListBox.TopIndex = OutputListBox.Items.Add(Line);
		}

		private void OutputListBox_DrawItem(object sender, DrawItemEventArgs e)
		{
			e.DrawBackground();
			if (e.Index >= 0)
			{
				OutputLine Line = (OutputLine)OutputListBox.Items[e.Index];
				FontStyle Style = (Line.Level == e_OUTPUT_HIGHLIGHT_LEVEL.WARNING || Line.Level == e_OUTPUT_HIGHLIGHT_LEVEL.ERROR) ? FontStyle.Bold : FontStyle.Regular;
				Color LineColor = e.ForeColor;

				if (Line.Level == e_OUTPUT_HIGHLIGHT_LEVEL.ERROR)
				{
					LineColor = Color.Red;
				}
				else if (Line.Level == e_OUTPUT_HIGHLIGHT_LEVEL.GREEN)
				{
					LineColor = Color.Green;
				}
				using (Font LineFont = new Font(e.Font, Style))
				{
					TextRenderer.DrawText(e.Graphics, Line.Text, LineFont, e.Bounds, LineColor, TextFormatFlags.Left);
				}
			}
			e.DrawFocusRectangle();
		}
	}
}
