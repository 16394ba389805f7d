using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace WavPlayer
{
    public partial class DesignMode : Form
    {
        private Form m_fTarget = null;
        private ToolTip m_tToolTip = null;
        private void btnCopySizes_Click(object sender, EventArgs e)
        {
            // Positive when the rightmost child edge falls short of the client width. For example,
            // a 400 px client area with the furthest edge at 388 prints a right adjust of 12.
            int iAdjustRight = m_fTarget.ClientSize.Width - GetControlRightEdge();
            // Compares the lowest child edge with the form height less the banner height, so a
            // positive value means controls reach below that line.
            int iAdjustBottom = GetControlBottomEdge() - (m_fTarget.Height - lblBanner.Height);
            // Only direct children and their immediate children are printed, and grandchildren
            // inside nested panels are skipped. The lines follow a "Name.Property = value" form,
            // and labels get their text added as a trailing // note.
            foreach (Control cControl in m_fTarget.Controls)
            {
                if (cControl is Label)
                {
                    System.Diagnostics.Debug.Print(cControl.Name + ".Width = " + cControl.Width.ToString() + "                          //" +((Label)cControl).Text);
                }
                else
                {
                    System.Diagnostics.Debug.Print(cControl.Name + ".Width = " + cControl.Width.ToString());
                }
                System.Diagnostics.Debug.Print(cControl.Name + ".Height = " + cControl.Height.ToString());
                System.Diagnostics.Debug.Print(cControl.Name + ".Left = " + cControl.Left.ToString());
                System.Diagnostics.Debug.Print(cControl.Name + ".Top = " + cControl.Top.ToString());
                System.Diagnostics.Debug.Print("");
                for (int i = 0; i < cControl.Controls.Count; i++)
                {
                    if (cControl.Controls[i] is Label)
                    {
                        System.Diagnostics.Debug.Print(cControl.Controls[i].Name + ".Width = " + cControl.Controls[i].Width.ToString() + "                          //" + ((Label)cControl.Controls[i]).Text);
                    }
                    else
                    {
                        System.Diagnostics.Debug.Print(cControl.Controls[i].Name + ".Width = " + cControl.Controls[i].Width.ToString());
                    }
                    System.Diagnostics.Debug.Print(cControl.Controls[i].Name + ".Height = " + cControl.Controls[i].Height.ToString());
                    System.Diagnostics.Debug.Print(cControl.Controls[i].Name + ".Left = " + cControl.Controls[i].Left.ToString());
                    System.Diagnostics.Debug.Print(cControl.Controls[i].Name + ".Top = " + cControl.Controls[i].Top.ToString());
                    System.Diagnostics.Debug.Print("");
                }
            }
            System.Diagnostics.Debug.Print("right adjust = " + iAdjustRight.ToString());
            System.Diagnostics.Debug.Print("bottom adjust = " + iAdjustBottom.ToString());
        }

        /// <summary>
        /// Returns the largest Left + Width over the form's controls and one level of their
        /// children. Child coordinates are relative to their parent, so the result mixes two
        /// frames. It returns 0 when the form has no controls.
        /// </summary>
        private int GetControlRightEdge()
        {
            int iRightEdge = 0;
            foreach (Control cControl in m_fTarget.Controls)
            {
                if((cControl.Left + cControl.Width)>iRightEdge)
                {
                    iRightEdge = cControl.Left + cControl.Width;
                }
                for (int i = 0; i < cControl.Controls.Count; i++)
                {
                    if ((cControl.Controls[i].Left + cControl.Controls[i].Width) > iRightEdge)
                    {
                        iRightEdge = cControl.Controls[i].Left + cControl.Controls[i].Width;
                    }
                }
            }
            return iRightEdge;
        }

        /// <summary>
        /// Returns the largest Top + Height over the same two levels, with the same caveat about
        /// parent-relative coordinates, and 0 when there are no controls.
        /// </summary>
        private int GetControlBottomEdge()
        {
            int iBottomEdge = 0;
            foreach (Control cControl in m_fTarget.Controls)
            {
                if ((cControl.Top + cControl.Height) > iBottomEdge)
                {
                    iBottomEdge = cControl.Top + cControl.Height;
                }
                for (int i = 0; i < cControl.Controls.Count; i++)
                {
                    if ((cControl.Controls[i].Top + cControl.Controls[i].Height) > iBottomEdge)
                    {
                        iBottomEdge = cControl.Controls[i].Top + cControl.Controls[i].Height;
                    }
                }
            }
            return iBottomEdge;
        }
    }
}
