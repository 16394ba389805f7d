/*
 * Gives a runtime design editor for the main form: a combo box of control names and a property
 * grid let the user change a control's text, tooltip, position, size, colour, font, visibility and
 * right-to-left mode. Each edit is applied to the live control and saved to the design or strings
 * INI file, in the section named after the main form. Picking a name builds a detached holder
 * object from the control's current values and hands it to the grid. The grid edits only that
 * copy, and PropertyValueChanged copies each changed property back by its label. SetControlList
 * must fill the combo box before names can be picked, and closing the window ends the application.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace WavPlayer
{
    public partial class DesignMode : Form
    {
        /// <summary>
        /// The form being edited. Its Name is the INI section for every key this editor reads or
        /// writes, and controls are looked up among its descendants by name.
        /// </summary>
        private Form m_fMainForm;
        /// <summary>
        /// May be null. Tooltip edits are then still saved to the strings file but are not shown on
        /// the live control.
        /// </summary>
        private ToolTip m_ttToolTipControl;

        public DesignMode(Form MainForm, ToolTip ToolTipControl)
        {
            m_fMainForm = MainForm;
            m_fTarget = MainForm;
            m_ttToolTipControl = ToolTipControl;
            InitializeComponent();
        }

        /// <summary>
        /// Raised with the chosen control name each time the combo box selection changes to a
        /// non-empty name.
        /// </summary>
        public delegate void ControlSelected(string ControlName);
        public event ControlSelected OnControlSelected;

        /// <summary>
        /// Appends names without clearing first, so calling it twice lists each name twice; the
        /// given order is kept.
        /// </summary>
        public void SetControlList(List<string> ControlList)
        {
            for (int i = 0; i < ControlList.Count; i++)
            {
                ControlListComboBox.Items.Add(ControlList[i]);
            }
        }

        /// <summary>
        /// Called when a live control is clicked in design mode. Setting Text to a name that is in
        /// the list may select that item, which raises SelectedIndexChanged and refills the
        /// property grid; the type box is filled directly either way.
        /// </summary>
        public void SetControlData(string Name, string Type)
        {
            ControlListComboBox.Text = Name;
            ControlTypeTextBox.Text = Type;
        }

        private void ControlListComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An empty selection does nothing, so the grid keeps showing its last object.
            if (ControlListComboBox.Text != "")
            {
                // Subscribers hear of the selection before the grid is refilled.
                OnControlSelected(ControlListComboBox.Text);

                Control ctrlCurrentControl;
                // The form is not among its own Controls, so its name is matched before searching.
                // Find with true searches every nested level, and the first match is used.
                if (ControlListComboBox.Text != m_fMainForm.Name)
                    ctrlCurrentControl = m_fMainForm.Controls.Find(ControlListComboBox.Text, true)[0];
                else
                    ctrlCurrentControl = m_fMainForm;

                ControlTypeTextBox.Text = ctrlCurrentControl.GetType().Name;
                // Branches compare the exact runtime type name, so a class derived from Label or
                // Button has a different name and falls through to the later branches. Label,
                // CheckBox and Button share one holder, which adds Font and ForeColor.
                if (ctrlCurrentControl.GetType().Name == "Label" ||
                    ctrlCurrentControl.GetType().Name == "CheckBox" ||
                    ctrlCurrentControl.GetType().Name == "Button")
                {
                    LabelDesignClass ldcTempLabel = new LabelDesignClass();
                    ldcTempLabel.Text = ctrlCurrentControl.Text;
                    ldcTempLabel.Font = ctrlCurrentControl.Font;
                    ldcTempLabel.ForeColor = ctrlCurrentControl.ForeColor;
                    ldcTempLabel.Location = ctrlCurrentControl.Location;
                    ldcTempLabel.Size = ctrlCurrentControl.Size;
                    ldcTempLabel.Visible = ctrlCurrentControl.Visible;
                    ldcTempLabel.RightToLeft = ctrlCurrentControl.RightToLeft;

                    propertyGrid1.SelectedObject = ldcTempLabel;
                }
                else if (ctrlCurrentControl.GetType().Name == "PictureBox")
                {
                    PictureBoxDesignClass pdcTempPictureBox = new PictureBoxDesignClass();
                    pdcTempPictureBox.Location = ctrlCurrentControl.Location;
                    pdcTempPictureBox.Size = ctrlCurrentControl.Size;
                    // The tooltip is read from the strings file under the key <name>.ToolTip
                    // rather than from the ToolTip component.
                    pdcTempPictureBox.ToolTip = IniFile.GetString(AppVars.STRINGS_FILE, m_fMainForm.Name, ctrlCurrentControl.Name + ".ToolTip");
                    // A BackgroundImage entry in the design file wins; with no entry the control's
                    // current image is shown. For example, OpenFileBtn is looked up under the key
                    // OpenFileBtn.BackgroundImage in the main form's section.
                    pdcTempPictureBox.NormalStateImage = IniFile.GetString(AppVars.DESIGN_FILE, m_fMainForm.Name, ctrlCurrentControl.Name + ".BackgroundImage")!=""?GeneralFunctions.GetImage(AppVars.DESIGN_FILE, m_fMainForm.Name, ctrlCurrentControl.Name + ".BackgroundImage"):ctrlCurrentControl.BackgroundImage;
                    pdcTempPictureBox.Visible = ctrlCurrentControl.Visible;
                    pdcTempPictureBox.RightToLeft = ctrlCurrentControl.RightToLeft;
                    // The other state images come from the control's Tag, parsed by ParseKey for
                    // the AltImage, PressedImage and DisImage keys. Without a Tag they stay null.
                    if (ctrlCurrentControl.Tag != null)
                    {
                        pdcTempPictureBox.HoverStateImage = GeneralFunctions.GetImage(GeneralFunctions.ParseKey(ctrlCurrentControl.Tag.ToString(), "AltImage"));
                        pdcTempPictureBox.PressedStateImage = GeneralFunctions.GetImage(GeneralFunctions.ParseKey(ctrlCurrentControl.Tag.ToString(), "PressedImage"));
                        pdcTempPictureBox.DisabledStateImage = GeneralFunctions.GetImage(GeneralFunctions.ParseKey(ctrlCurrentControl.Tag.ToString(), "DisImage"));
                    }

                    propertyGrid1.SelectedObject = pdcTempPictureBox;
                }
                else if (ControlListComboBox.Text == m_fMainForm.Name || ctrlCurrentControl.GetType().Name=="Panel")
                {
                    // Reached for the main form, whatever its type name, and for panels. Both
                    // carry only a background image besides the basic fields.
                    FormPanelDesignClass fpdcTempFormPanel = new FormPanelDesignClass();
                    fpdcTempFormPanel.Location = ctrlCurrentControl.Location;
                    fpdcTempFormPanel.Size = ctrlCurrentControl.Size;
                    fpdcTempFormPanel.NormalStateImage = IniFile.GetString(AppVars.DESIGN_FILE, m_fMainForm.Name, ctrlCurrentControl.Name + ".BackgroundImage") != "" ? GeneralFunctions.GetImage(AppVars.DESIGN_FILE, m_fMainForm.Name, ctrlCurrentControl.Name + ".BackgroundImage") : ctrlCurrentControl.BackgroundImage;
                    fpdcTempFormPanel.Visible = ctrlCurrentControl.Visible;
                    fpdcTempFormPanel.RightToLeft = ctrlCurrentControl.RightToLeft;

                    propertyGrid1.SelectedObject = fpdcTempFormPanel;
                }
                else
                {
                    // Any other control type gets only text, position, size, visibility and
                    // right-to-left.
                    BasicDesignClass bdcTempControl = new BasicDesignClass();
                    bdcTempControl.Text = ctrlCurrentControl.Text;
                    bdcTempControl.Location = ctrlCurrentControl.Location;
                    bdcTempControl.Size = ctrlCurrentControl.Size;
                    bdcTempControl.Visible = ctrlCurrentControl.Visible;
                    bdcTempControl.RightToLeft = ctrlCurrentControl.RightToLeft;

                    propertyGrid1.SelectedObject = bdcTempControl;
                }
            }
        }

        /// <summary>
        /// Writes the changed grid item to the INI file and to the live control. Keys are
        /// &lt;name&gt;.&lt;property&gt; in the main form's section, so moving OpenFileBtn to (10,
        /// 20) writes OpenFileBtn.Left=10 and OpenFileBtn.Top=20 to the design file.
        /// </summary>
        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            string sControlName = ControlListComboBox.Text;
            Control ctrlCurrentControl;
            // The form's own keys are stored under the name this instead of under its Name.
            if (ControlListComboBox.Text == m_fMainForm.Name)
            {
                sControlName = "this";
                ctrlCurrentControl = m_fMainForm;
            }
            else
                ctrlCurrentControl = m_fMainForm.Controls.Find(sControlName, true)[0];

            // Each if tests a different label, so at most one branch handles an edit. Text and
            // ToolTip go to the strings file; all layout and appearance keys go to the design
            // file.
            if (e.ChangedItem.Label == "Text")
            {
                IniFile.WriteString(AppVars.STRINGS_FILE, m_fMainForm.Name, sControlName + ".Text", e.ChangedItem.Value.ToString());
                ctrlCurrentControl.Text = e.ChangedItem.Value.ToString();
            }
            if (e.ChangedItem.Label == "ToolTip")
            {
                IniFile.WriteString(AppVars.STRINGS_FILE, m_fMainForm.Name, sControlName + ".ToolTip", e.ChangedItem.Value.ToString());
                if (m_ttToolTipControl != null)
                    m_ttToolTipControl.SetToolTip(ctrlCurrentControl, e.ChangedItem.Value.ToString());
            }
            if(e.ChangedItem.Label=="Location")
            {
                Point pNewLocation = (Point)e.ChangedItem.Value;
                IniFile.WriteString(AppVars.DESIGN_FILE, m_fMainForm.Name, sControlName + ".Left", pNewLocation.X.ToString());
                IniFile.WriteString(AppVars.DESIGN_FILE, m_fMainForm.Name, sControlName + ".Top", pNewLocation.Y.ToString());
                ctrlCurrentControl.Location = pNewLocation;
            }
            // X and Y arrive when the user edits a field inside the expanded Location entry rather
            // than Location as a whole. They map to the same Left and Top keys.
            if (e.ChangedItem.Label == "X")
            {
                IniFile.WriteString(AppVars.DESIGN_FILE, m_fMainForm.Name, sControlName + ".Left", e.ChangedItem.Value.ToString());
                ctrlCurrentControl.Left = (int)e.ChangedItem.Value;
            }
            if (e.ChangedItem.Label == "Y")
            {
                IniFile.WriteString(AppVars.DESIGN_FILE, m_fMainForm.Name, sControlName + ".Top", e.ChangedItem.Value.ToString());
                ctrlCurrentControl.Top = (int)e.ChangedItem.Value;
            }
            if (e.ChangedItem.Label == "Size")
            {
                Size sizNewSize = (Size)e.ChangedItem.Value;
                IniFile.WriteString(AppVars.DESIGN_FILE, m_fMainForm.Name, sControlName + ".Width", sizNewSize.Width.ToString());
                IniFile.WriteString(AppVars.DESIGN_FILE, m_fMainForm.Name, sControlName + ".Height", sizNewSize.Height.ToString());
                ctrlCurrentControl.Size = sizNewSize;
            }
            // Width and Height likewise come from the expanded Size entry and share the keys
            // written for Size.
            if (e.ChangedItem.Label == "Width")
            {
                IniFile.WriteString(AppVars.DESIGN_FILE, m_fMainForm.Name, sControlName + ".Width", e.ChangedItem.Value.ToString());
                ctrlCurrentControl.Width = (int)e.ChangedItem.Value;
            }
            if (e.ChangedItem.Label == "Height")
            {
                IniFile.WriteString(AppVars.DESIGN_FILE, m_fMainForm.Name, sControlName + ".Height", e.ChangedItem.Value.ToString());
                ctrlCurrentControl.Height = (int)e.ChangedItem.Value;
            }
            if (e.ChangedItem.Label == "ForeColor")
            {
                Color cNewForecolor = (Color)e.ChangedItem.Value;
                // Stored as 0x plus the ARGB value in hex. Opaque red, whose ToArgb is -65536,
                // becomes 0xFFFF0000.
                IniFile.WriteString(AppVars.DESIGN_FILE, m_fMainForm.Name, sControlName + ".ForeColor", "0x" + cNewForecolor.ToArgb().ToString("X"));
                ctrlCurrentControl.ForeColor = cNewForecolor;
            }
            if (e.ChangedItem.Label == "Font")
            {
                Font fNewFont = (Font)e.ChangedItem.Value;
                // Saved as family, size and an optional Bold, for example Arial,9.75,Bold. Other
                // styles such as Italic are applied to the control but are not recorded.
                string sFont = fNewFont.FontFamily.Name + "," + fNewFont.Size;
                if (fNewFont.Bold)
                    sFont = sFont + ",Bold";
                IniFile.WriteString(AppVars.DESIGN_FILE, m_fMainForm.Name, sControlName + ".Font", sFont);
                ctrlCurrentControl.Font = fNewFont;
            }
            if (e.ChangedItem.Label == "Visible")
            {
                bool bVisible = (bool)e.ChangedItem.Value;
                IniFile.WriteString(AppVars.DESIGN_FILE, m_fMainForm.Name, sControlName + ".Visible", e.ChangedItem.Value.ToString());
                ctrlCurrentControl.Visible = bVisible;
            }
            // Image properties are read-only in the holders, so this branch only makes sure the
            // images and backup image folders exist. Nothing is written for them.
            if (e.ChangedItem.Label.IndexOf("Image") > -1)
            {
                if (!System.IO.Directory.Exists(AppVars.IMAGES_FOLDER))
                    System.IO.Directory.CreateDirectory(AppVars.IMAGES_FOLDER);
                if (!System.IO.Directory.Exists(AppVars.BACKUPIMAGES_FOLDER))
                    System.IO.Directory.CreateDirectory(AppVars.BACKUPIMAGES_FOLDER);
            }
            
            if (e.ChangedItem.Label == "RightToLeft")
            {
                RightToLeft rtlNewRightToLeft = (RightToLeft)e.ChangedItem.Value;
                IniFile.WriteString(AppVars.DESIGN_FILE, m_fMainForm.Name, sControlName + ".RighToLeft", e.ChangedItem.Value.ToString());
                ctrlCurrentControl.RightToLeft = rtlNewRightToLeft;

                // A TabControl also needs RightToLeftLayout set for its tabs to be mirrored. It is
                // turned on only for RightToLeft.Yes.
                if (ctrlCurrentControl.GetType().Name == "TabControl")
                {
                    TabControl tcTab = (TabControl)ctrlCurrentControl;
                    tcTab.RightToLeftLayout = rtlNewRightToLeft == RightToLeft.Yes;
                }
            }            
            // Runs after every edit and returns the working directory to the startup path, so
            // relative paths used afterwards resolve from there.
            System.IO.Directory.SetCurrentDirectory(AppVars.STARTUP_PATH);
        }

        /// <summary>
        /// Ends the whole application, not just this window.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Shows the DesignModeEnded string and then exits, so leaving design mode ends the
        /// program.
        /// </summary>
        private void DesignMode_FormClosed(object sender, FormClosedEventArgs e)
        {
            MessageBox.Show(IniFile.GetString(AppVars.STRINGS_FILE, "General", "DesignModeEnded"));
            Application.Exit();
        }

        private void DesignMode_Load(object sender, EventArgs e)
        {
            // The grid's edit handler is attached when this window loads rather than in the
            // constructor.
            propertyGrid1.PropertyValueChanged += new PropertyValueChangedEventHandler(propertyGrid1_PropertyValueChanged);
        }
    }

    /// <summary>
    /// Holder edited by the property grid in place of a real control. Property names match both
    /// Control's property names and the labels tested in PropertyValueChanged, so renaming one
    /// stops its edits from being saved. Category and Description set the grid's grouping and help
    /// text.
    /// </summary>
    public class BasicDesignClass
    {
        [Category("Visual Settings")]
        [Description("Text")]
        public string Text
        {
            get { return m_sText; }
            set { m_sText = value; }
        }
        
        [Category("Visual Settings")]
        [Description("Visible")]
        public bool Visible
        {
            get { return m_bVisible; }
            set { m_bVisible = value; }
        }

        private Point m_pLocation;
        [Category("Location and Size")]
        [Description("Location")]
        public Point Location
        {
            get { return m_pLocation; }
            set { m_pLocation = value; }
        }

        private Size m_sizSize;
        [Category("Location and Size")]
        [Description("Size")]
        public Size Size
        {
            get { return m_sizSize; }
            set { m_sizSize = value; }
        }

        [Category("Right To Left")]
        [Description("RightToLeft")]
        public RightToLeft RightToLeft
        {
            get { return m_rtlMode; }
            set { m_rtlMode = value; }
        }

        /// <summary>
        /// Defaults used until SelectedIndexChanged copies real values in: empty text, visible, and
        /// right-to-left inherited.
        /// </summary>
        private string m_sText = "";
        private bool m_bVisible = true;
        private RightToLeft m_rtlMode = RightToLeft.Inherit;
    }

    /// <summary>
    /// Holder for Label, CheckBox and Button, adding the two text-appearance properties.
    /// </summary>
    public class LabelDesignClass:BasicDesignClass
    {
        private Font m_fFont;
        [Category("Visual Settings")]
        [Description("Font")]
        public Font Font
        {
            get { return m_fFont; }
            set { m_fFont = value; }
        }

        /// <summary>
        /// Stays Color.Empty until it is copied from the control.
        /// </summary>
        private Color m_cColor=Color.Empty;
        [Category("Visual Settings")]
        [Description("ForeColor")]
        public Color ForeColor
        {
            get { return m_cColor; }
            set { m_cColor = value; }
        }
    }

    /// <summary>
    /// Holder for the main form and panels. The image is shown, but ReadOnly keeps it from being
    /// edited in the grid.
    /// </summary>
    public class FormPanelDesignClass:BasicDesignClass
    {
        private Image m_iNormalImage;
        [Category("Images")]
        [ReadOnly(true)]
        [Description("Normal State Image")]
        public Image NormalStateImage
        {
            get { return m_iNormalImage; }
            set { m_iNormalImage = value; }
        }
    }

    /// <summary>
    /// Holder for picture boxes, with one image per button state, each ReadOnly. Of its own
    /// additions only ToolTip can be edited, and those edits go to the strings file.
    /// </summary>
    public class PictureBoxDesignClass:BasicDesignClass
    {
        private Image m_iNormalImage;
        [Category("Images")]
        [ReadOnly(true)]
        [Description("Normal State Image")]
        public Image NormalStateImage
        {
            get { return m_iNormalImage; }
            set { m_iNormalImage = value; }
        }

        private Image m_iHoverImage;
        [Category("Images")]
        [ReadOnly(true)]
        [Description("Hover State Image")]
        public Image HoverStateImage
        {
            get { return m_iHoverImage; }
            set { m_iHoverImage = value; }
        }

        private Image m_iPressedImage;
        [Category("Images")]
        [ReadOnly(true)]
        [Description("Pressed State Image")]
        public Image PressedStateImage
        {
            get { return m_iPressedImage; }
            set { m_iPressedImage = value; }
        }

        private Image m_iDisabledImage;
        [Category("Images")]
        [ReadOnly(true)]
        [Description("Disabled State Image")]
        public Image DisabledStateImage
        {
            get { return m_iDisabledImage; }
            set { m_iDisabledImage = value; }
        }

        private string m_sToolTip = "";
        [Category("Tool Tip")]
        [Description("ToolTip")]
        public string ToolTip
        {
            get { return m_sToolTip; }
            set { m_sToolTip = value; }
        }
    }
}
