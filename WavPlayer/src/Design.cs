using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WavPlayer
{
    /// <summary>
    /// Applies the skin in Design.ini and the texts in Strings.ini to a form: the keys DesignMode
    /// writes. Each form has its own section, named by the form's Name, with keys
    /// "ControlName.Property"; the form itself is "this". Controls are found at any depth, as
    /// DesignMode lists them (menu and tool strip items are not controls and are not covered).
    /// Only keys present in the section change anything.
    /// </summary>
    public static class Design
    {
        /// <summary>
        /// Left, Top, Width, Height, ForeColor ("0xAARRGGBB"), Font ("Family,Size[,Bold]"),
        /// Visible ("True"/"False"), RighToLeft (a RightToLeft name, spelt as DesignMode writes
        /// it) and BackgroundImage (a path in the app folder).
        /// </summary>
        public static void ProcessDesign(Form FormTarget)
        {
            string sSection = FormTarget.Name;
            HashSet<string> hsKeys = new HashSet<string>(IniFile.GetKeys(AppVars.DESIGN_FILE, sSection), StringComparer.OrdinalIgnoreCase);
            if (hsKeys.Count == 0)
            {
                return;
            }

            ForEachControl(FormTarget, delegate(Control ctrlTarget, string sName)
            {
                string sKey = sName + ".Width";
                if (hsKeys.Contains(sKey))
                    ctrlTarget.Width = GeneralFunctions.GetInt(AppVars.DESIGN_FILE, sSection, sKey);
                sKey = sName + ".Height";
                if (hsKeys.Contains(sKey))
                    ctrlTarget.Height = GeneralFunctions.GetInt(AppVars.DESIGN_FILE, sSection, sKey);
                sKey = sName + ".Left";
                if (hsKeys.Contains(sKey))
                    ctrlTarget.Left = GeneralFunctions.GetInt(AppVars.DESIGN_FILE, sSection, sKey);
                sKey = sName + ".Top";
                if (hsKeys.Contains(sKey))
                    ctrlTarget.Top = GeneralFunctions.GetInt(AppVars.DESIGN_FILE, sSection, sKey);
                sKey = sName + ".ForeColor";
                if (hsKeys.Contains(sKey))
                    ctrlTarget.ForeColor = GeneralFunctions.GetColor(AppVars.DESIGN_FILE, sSection, sKey);
                sKey = sName + ".Font";
                if (hsKeys.Contains(sKey))
                {
                    // DesignMode writes the size in the current culture, so a decimal comma
                    // splits it in two ("Arial,9,75,Bold"); the middle parts are joined back.
                    string[] asFont = IniFile.GetString(AppVars.DESIGN_FILE, sSection, sKey).Split(',');
                    bool bBold = asFont.Length > 2 && asFont[asFont.Length - 1].Trim() == "Bold";
                    float fSize = Single.Parse(String.Join(",", asFont, 1, asFont.Length - (bBold ? 2 : 1)));
                    ctrlTarget.Font = new Font(asFont[0].Trim(), fSize, bBold ? FontStyle.Bold : FontStyle.Regular);
                }
                // A form's own visibility is left to the code that shows it.
                sKey = sName + ".Visible";
                if (hsKeys.Contains(sKey) && !(ctrlTarget is Form))
                    ctrlTarget.Visible = IniFile.GetString(AppVars.DESIGN_FILE, sSection, sKey) == "True";
                sKey = sName + ".RighToLeft";
                if (hsKeys.Contains(sKey))
                {
                    ctrlTarget.RightToLeft = (RightToLeft)Enum.Parse(typeof(RightToLeft), IniFile.GetString(AppVars.DESIGN_FILE, sSection, sKey), true);
                    // As in DesignMode, a TabControl mirrors its tabs only with RightToLeftLayout.
                    if (ctrlTarget is TabControl)
                        ((TabControl)ctrlTarget).RightToLeftLayout = ctrlTarget.RightToLeft == RightToLeft.Yes;
                }
                sKey = sName + ".BackgroundImage";
                if (hsKeys.Contains(sKey))
                    ctrlTarget.BackgroundImage = GeneralFunctions.GetImage(AppVars.DESIGN_FILE, sSection, sKey);
            });
        }

        /// <summary>
        /// Sets "ControlName.Text" as the text and "ControlName.ToolTip" as the tool tip. With a
        /// null ToolTipControl the tool tips are skipped.
        /// </summary>
        public static void ProcessStrings(Form FormTarget, ToolTip ToolTipControl)
        {
            string sSection = FormTarget.Name;
            HashSet<string> hsKeys = new HashSet<string>(IniFile.GetKeys(AppVars.STRINGS_FILE, sSection), StringComparer.OrdinalIgnoreCase);
            if (hsKeys.Count == 0)
            {
                return;
            }

            ForEachControl(FormTarget, delegate(Control ctrlTarget, string sName)
            {
                if (hsKeys.Contains(sName + ".Text"))
                    ctrlTarget.Text = IniFile.GetString(AppVars.STRINGS_FILE, sSection, sName + ".Text");
                if (ToolTipControl != null && hsKeys.Contains(sName + ".ToolTip"))
                    ToolTipControl.SetToolTip(ctrlTarget, IniFile.GetString(AppVars.STRINGS_FILE, sSection, sName + ".ToolTip"));
            });
        }

        /// <summary>
        /// Calls Apply for the form under the name "this", then for every named control below it.
        /// </summary>
        private static void ForEachControl(Form FormTarget, Action<Control, string> Apply)
        {
            Apply(FormTarget, "this");
            ForEachChild(FormTarget, Apply);
        }

        private static void ForEachChild(Control Parent, Action<Control, string> Apply)
        {
            foreach (Control ctrlChild in Parent.Controls)
            {
                if (!String.IsNullOrEmpty(ctrlChild.Name))
                    Apply(ctrlChild, ctrlChild.Name);
                ForEachChild(ctrlChild, Apply);
            }
        }
    }
}
