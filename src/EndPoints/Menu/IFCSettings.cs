/*
 * Builds a Windows Forms dialog for editing the IFC export settings held in the static fields of
 * CommonVariablesIFC, and keeps named sets of those settings in a file next to the assembly. The
 * constructor lays out four tabs (General, 2x3, 4, 4x3), buttons, and a form-level combo box named
 * "Settings". Each input control is named "Value " plus its label text. SetValues copies control
 * values into CommonVariablesIFC and LoadSettings copies them back, both matching controls by that
 * name. The Save, Load and Delete buttons use the settings file, which holds one JSON object per
 * line, each with a "name" property, and they reach the Settings combo box by searching the form's
 * Controls for that name.
 */
using EndPoints.Common;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Management;
using System.Linq;
using System.IO;
using EndPoints.Properties;
using System.Runtime.InteropServices;

namespace EndPoints.Menu
{
    class IFCSettings : Form
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created at the end of InitializeComponent. SetValues and LoadSettings address its pages
        /// by index 0 to 3 in the order General, 2x3, 4, 4x3, so the order in which pages are added
        /// must not change.
        /// </summary>
        private TabControl TabControl;
        /// <summary>
        /// Each layout loop adds its controls to the last page in this list (Count - 1), so a tab's
        /// controls must be built right after its page is appended.
        /// </summary>
        private List<TabPage> TabPageList;
        /// <summary>
        /// Each entry is the text of a label and, with the "Value " prefix, the Name of its input
        /// control; SetValues and LoadSettings match those names as literal strings, so renaming an
        /// entry means changing their case labels too. The index also selects the switch case in
        /// InitializeComponent, so the order decides which CommonVariablesIFC field each row edits.
        /// </summary>
        private string[] LabelNamesIFCGeneral = new string[] { 
            "Author name",
            "Organization",
            "Organization address",
            "Authorization name",
            "Authorization mailing address",
            "Default element color",
            "IFC facility part by path",
            "Rotation in radians",
            "Parallel",
            "Number of processors",
        };
        /// <summary>
        /// Row 0 edits the element type and row 1 edits the UDA value type; both are combo boxes
        /// whose SelectedIndex is stored.
        /// </summary>
        private string[] LabelNamesIFC2x3 = new string[]
        {
            "Default IFC Element type 2x3",
            "Default IFC UDA value type 2x3"
        };
        /// <summary>
        /// The " 4" suffix is part of the control names that SetValues and LoadSettings match on
        /// the third tab.
        /// </summary>
        private string[] LabelNamesIFC4 = new string[]
        {
            "Default IFC Element type 4",
            "Default IFC UDA value type 4",
            "Export as tesselation 4",
        };
        /// <summary>
        /// The " 4.3" suffix is part of the control names matched on the fourth tab.
        /// </summary>
        private string[] LabelNamesIFC4x3 = new string[]
        {
            "Default IFC Element type 4.3",
            "Default IFC UDA value type 4.3",
            "Export as tesselation 4.3",
        };
        /// <summary>
        /// Only the index into this array is stored (0 = All geometry through 3 = None), not the
        /// text, so reordering entries changes the meaning of stored and saved values.
        /// </summary>
        private string[] TesselationOptions = new string[]
        {
            "All geometry",
            "Only open polysurfaces",
            "Only closed polysurfaces",
            "None"
        };
        /// <summary>
        /// The index selects the click handler in the button loop and also drives the layout. With
        /// xCoor 10 and xStep 100, buttons 0, 1 and 2 go to x 10, 110 and 210. After button 2,
        /// xCoor is 310 and drops back by 300 to 10, and yCoor grows by 25, so buttons 3, 4 and 5
        /// form a second row at the same x positions.
        /// </summary>
        private string[] ButtonNames = new string[]
        {
            "Set", 
            "Set and close",
            "Close", 
            "Load",
            "Set and save",
            "Delete"
        };

        /// <summary>
        /// Moves the TabControl down by 25 so it sits below the Settings combo box at (5, 5), and
        /// adds the same gap above the buttons and to the client height.
        /// </summary>
        private int yOffset = 25;

        /// <summary>
        /// Layout origin shared by the label rows and the button loop. The button loop changes both
        /// fields, so they no longer hold 10 after InitializeComponent; the xCoor/yCoor parameters
        /// of the Add* helpers shadow them.
        /// </summary>
        int xCoor = 10;
        int yCoor = 10;
        /// <summary>
        /// Row i sits at yCoor + i * yStep, so the tenth General row ("Number of processors") is at
        /// y = 10 + 9 * 25 = 235. xStep is the horizontal distance between buttons.
        /// </summary>
        int yStep = 25;
        int xStep = 100;

        /// <summary>
        /// Controls receive the CommonVariablesIFC values current at construction, and the settings
        /// name list is read from the file, which is created with a "Default" entry if it is
        /// missing.
        /// </summary>
        public IFCSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Standard designer disposal: the container is released only on an explicit Dispose, not
        /// from the finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // General settigns
            Icon = Resources.Settings1;
            Text = "IFC export settings";

            // Tabs
            TabPageList = new List<TabPage>();

            // General settings tab
            TabPageList.Add(new TabPage("General"));
            
            // Settings selection combobox
            var settingsSelectionComboBox = new ComboBox();
            SuspendLayout();
            settingsSelectionComboBox.Text = "";
            settingsSelectionComboBox.Name = "Settings";
            settingsSelectionComboBox.Location = new System.Drawing.Point(5, 5);
            settingsSelectionComboBox.Size = new System.Drawing.Size(150, 20);
            settingsSelectionComboBox.Items.AddRange(LoadSettingsNames());
            Controls.Add(settingsSelectionComboBox);
            
            // IFC General labels and texbox/comboboxes
            for (int i = 0; i < LabelNamesIFCGeneral.Length; i++)
            {
                Label label = new Label();
                SuspendLayout();
                label.Text = LabelNamesIFCGeneral[i];
                label.Name = LabelNamesIFCGeneral[i];
                label.Location = new System.Drawing.Point(xCoor, yCoor + i * yStep);
                label.Size = new System.Drawing.Size(240, 20);
                TabPageList[TabPageList.Count - 1].Controls.Add(label);
                switch (i)
                {
                    case 0:
                        TabPageList[TabPageList.Count - 1].Controls.Add(AddTextBox("Value " + LabelNamesIFCGeneral[i], CommonVariablesIFC.authorName, xCoor + 250, yCoor + i * yStep));
                        break;
                    case 1:
                        TabPageList[TabPageList.Count - 1].Controls.Add(AddTextBox("Value " + LabelNamesIFCGeneral[i], CommonVariablesIFC.organization, xCoor + 250, yCoor + i * yStep));
                        break;
                    case 2:
                        TabPageList[TabPageList.Count - 1].Controls.Add(AddTextBox("Value " + LabelNamesIFCGeneral[i], CommonVariablesIFC.organizationAddress, xCoor + 250, yCoor + i * yStep));
                        break;
                    case 3:
                        TabPageList[TabPageList.Count - 1].Controls.Add(AddTextBox("Value " + LabelNamesIFCGeneral[i], CommonVariablesIFC.authorizationName, xCoor + 250, yCoor + i * yStep));
                        break;
                    case 4:
                        TabPageList[TabPageList.Count - 1].Controls.Add(AddTextBox("Value " + LabelNamesIFCGeneral[i], CommonVariablesIFC.authorizationMailingAddress, xCoor + 250, yCoor + i * yStep));
                        break;
                    case 5:
                        TabPageList[TabPageList.Count - 1].Controls.Add(AddComboBox("Value " + LabelNamesIFCGeneral[i], CommonVariablesIFC.defaultElementColor, Collections.Colors, xCoor + 250, yCoor + i * yStep));
                        break;
                    case 6:
                        TabPageList[TabPageList.Count - 1].Controls.Add(AddCheckBox("Value " + LabelNamesIFCGeneral[i], CommonVariablesIFC.facilityPartByPath, xCoor + 250, yCoor + i * yStep));
                        break;
                    case 7:
                        TabPageList[TabPageList.Count - 1].Controls.Add(AddCheckBox("Value " + LabelNamesIFCGeneral[i], CommonVariablesIFC.radians, xCoor + 250, yCoor + i * yStep));
                        break;
                    case 8:
                        TabPageList[TabPageList.Count - 1].Controls.Add(AddCheckBox("Value " + LabelNamesIFCGeneral[i], CommonVariablesIFC.multiThreadsIFC, xCoor + 250, yCoor + i * yStep));
                        break;
                    case 9:
                        TabPageList[TabPageList.Count - 1].Controls.Add(AddTextBox("Value " + LabelNamesIFCGeneral[i], Convert.ToString(CommonVariablesIFC.numberOfProcessorsIFC), xCoor + 250, yCoor + i * yStep));
                        break;
                    default:
                        break;
                }
            }

            // T2x3 settings tab
            TabPageList.Add(new TabPage("2x3"));
            // IFC T2x3 labels and texbox/comboboxes
            for (int i = 0; i < LabelNamesIFC2x3.Length; i++)
            {
                Label label = new Label();
                SuspendLayout();
                label.Text = LabelNamesIFC2x3[i];
                label.Name = LabelNamesIFC4[i];
                label.Location = new System.Drawing.Point(xCoor, yCoor + i * yStep);
                label.Size = new System.Drawing.Size(240, 20);
                TabPageList[TabPageList.Count - 1].Controls.Add(label);
                switch (i)
                {
                    case 0:
                        TabPageList[TabPageList.Count - 1].Controls.Add(AddComboBox("Value " + LabelNamesIFC2x3[i], CommonVariablesIFC.defaultIFCElementType2x3, IFCCollections.IfcElementTypes2x3, xCoor + 250, yCoor + i * yStep));
                        break;
                    case 1:
                        TabPageList[TabPageList.Count - 1].Controls.Add(AddComboBox("Value " + LabelNamesIFC2x3[i], CommonVariablesIFC.defaultIFCUDAType2x3, IFCCollections.IfcUDATypes2x3, xCoor + 250, yCoor + i * yStep));
                        break;
                    default:
                        break;
                }
            }

            // T4 settings tab
            TabPageList.Add(new TabPage("4"));
            // IFC T4 labels and texbox/comboboxes
            for (int i = 0; i < LabelNamesIFC4.Length; i++)
            {
                Label label = new Label();
                SuspendLayout();
                label.Text = LabelNamesIFC4[i];
                label.Name = LabelNamesIFC4[i];
                label.Location = new System.Drawing.Point(xCoor, yCoor + i * yStep);
                label.Size = new System.Drawing.Size(240, 20);
                TabPageList[TabPageList.Count - 1].Controls.Add(label);
                switch (i)
                {
                    case 0:
                        TabPageList[TabPageList.Count - 1].Controls.Add(AddComboBox("Value " + LabelNamesIFC4[i], CommonVariablesIFC.defaultIFCElementType4, IFCCollections.IfcElementTypes4, xCoor + 250, yCoor + i * yStep));
                        break;
                    case 1:
                        TabPageList[TabPageList.Count - 1].Controls.Add(AddComboBox("Value " + LabelNamesIFC4[i], CommonVariablesIFC.defaultIFCUDAType4, IFCCollections.IfcUDATypes4, xCoor + 250, yCoor + i * yStep));
                        break;
                    case 2:
                        TabPageList[TabPageList.Count - 1].Controls.Add(AddComboBox("Value " + LabelNamesIFC4[i], CommonVariablesIFC.tesselationExportSettings4, TesselationOptions, xCoor + 250, yCoor + i * yStep));
                        break;
                    default:
                        break;
                }
            }

            // T4.3 settings tab
            TabPageList.Add(new TabPage("4x3"));
            // IFC T4.3 labels and texbox/comboboxes
            for (int i = 0; i < LabelNamesIFC4x3.Length; i++)
            {
                Label label = new Label();
                SuspendLayout();
                label.Text = LabelNamesIFC4x3[i];
                label.Name = LabelNamesIFC4x3[i];
                label.Location = new System.Drawing.Point(xCoor, yCoor + i * yStep);
                label.Size = new System.Drawing.Size(240, 20);
                TabPageList[TabPageList.Count - 1].Controls.Add(label);
                switch (i)
                {
                    case 0:
                        TabPageList[TabPageList.Count - 1].Controls.Add(AddComboBox("Value " + LabelNamesIFC4x3[i], CommonVariablesIFC.defaultIFCElementType4x3, IFCCollections.IfcElementTypes4, xCoor + 250, yCoor + i * yStep));
                        break;
                    case 1:
                        TabPageList[TabPageList.Count - 1].Controls.Add(AddComboBox("Value " + LabelNamesIFC4x3[i], CommonVariablesIFC.defaultIFCUDAType4x3, IFCCollections.IfcUDATypes4, xCoor + 250, yCoor + i * yStep));
                        break;
                    case 2:
                        TabPageList[TabPageList.Count - 1].Controls.Add(AddComboBox("Value " + LabelNamesIFC4x3[i], CommonVariablesIFC.tesselationExportSettings4x3, TesselationOptions, xCoor + 250, yCoor + i * yStep));
                        break;
                    default:
                        break;
                }
            }

            // Buttons section
            for (int i = 0; i < ButtonNames.Length; i++)
            {
                var button = new Button();
                SuspendLayout();
                button.Name = "Button_" + ButtonNames[i];
                button.Location = new System.Drawing.Point(xCoor, yCoor + (Math.Max(LabelNamesIFCGeneral.Length, LabelNamesIFCGeneral.Length) + 2) * yStep + yOffset);
                button.Size = new System.Drawing.Size(90, 20);
                button.Text = ButtonNames[i];
                xCoor += xStep;
                if (i == 2)
                {
                    xCoor -= 3 * xStep;
                    yCoor += yStep;
                }
                Controls.Add(button);
                switch (i)
                {
                    case 0:
                        button.Click += (sender, e) => { SetButtonClicked(sender, e); };
                        break;
                    case 1:
                        button.Click += (sender, e) => { SetCloseButtonClicked(sender, e); };
                        break;
                    case 2:
                        button.Click += (sender, e) => { CloseButtonClicked(sender, e); };
                        break;
                    case 3:
                        button.Click += (sender, e) => { LoadButtonClicked(sender, e); };
                        break;
                    case 4:
                        button.Click += (sender, e) => { SaveButtonClicked(sender, e); };
                        break;
                    case 5:
                        button.Click += (sender, e) => { DeleteButtonClicked(sender, e); };
                        break;
                    default:
                        break;
                }
            }

            // Window layout init
            TabControl = new TabControl();
            TabControl.Name = "TabControl";
            TabControl.Location = new System.Drawing.Point(5, 5 + yOffset);
            TabControl.SelectedIndex = 0;
            TabControl.Size = new System.Drawing.Size(150 * TabPageList.Count, (Math.Max(LabelNamesIFCGeneral.Length, LabelNamesIFC4.Length) + 2) * yStep);
            TabControl.TabIndex = 0;
            TabControl.TabPages.AddRange(TabPageList.ToArray());

            FormBorderStyle = FormBorderStyle.FixedSingle;
            ClientSize = new System.Drawing.Size(TabControl.Size.Width + 5, TabControl.Size.Height + 60 + yOffset);
            Controls.Add(TabControl);
            SuspendLayout();
        }

        #endregion

        #region SetValues
        /// <summary>
        /// Walks each tab's controls and copies values into CommonVariablesIFC by control name.
        /// Labels share the collections, but their names lack the "Value " prefix, so they fall
        /// through to default. Combo boxes store SelectedIndex, which is -1 when nothing is
        /// selected.
        /// </summary>
        private void SetValues()
        {

            // Fields are assigned in control order, so if the processor count fails to parse,
            // fields handled before it are already updated.
            foreach (Control item in TabControl.TabPages[0].Controls)
            {
                switch (item.Name)
                {
                    case "Value Author name":
                        var IFCNameBox = (TextBox)item;
                        EndPoints.Common.CommonVariablesIFC.authorName = IFCNameBox.Text;
                        break;
                    case "Value Organization":
                        var IFCOrgBox = (TextBox)item;
                        EndPoints.Common.CommonVariablesIFC.organization = IFCOrgBox.Text;
                        break;
                    case "Value Organization address":
                        var IFCOrgAddressBox = (TextBox)item;
                        EndPoints.Common.CommonVariablesIFC.organizationAddress = IFCOrgAddressBox.Text;
                        break;
                    case "Value Authorization name":
                        var IFCAuthorzationNameBox = (TextBox)item;
                        EndPoints.Common.CommonVariablesIFC.authorizationName = IFCAuthorzationNameBox.Text;
                        break;
                    case "Value Authorization mailing address":
                        var IFCAuthorzationMaiaBox = (TextBox)item;
                        EndPoints.Common.CommonVariablesIFC.authorizationMailingAddress = IFCAuthorzationMaiaBox.Text;
                        break;
                    case "Value Default element color":
                        var defaultIFCElementColor = (ComboBox)item;
                        EndPoints.Common.CommonVariablesIFC.defaultElementColor = defaultIFCElementColor.SelectedIndex;
                        break;
                    case "Value IFC facility part by path":
                        var IFCFacilityByPath = (CheckBox)item;
                        EndPoints.Common.CommonVariablesIFC.facilityPartByPath = IFCFacilityByPath.Checked;
                        break;
                    case "Value Rotation in radians":
                        var radiansCheck = (CheckBox)item;
                        EndPoints.Common.CommonVariablesIFC.radians = radiansCheck.Checked;
                        break;
                    case "Value Parallel":
                        var IFCParallel = (CheckBox)item;
                        EndPoints.Common.CommonVariablesIFC.multiThreadsIFC = IFCParallel.Checked;
                        break;
                    // Convert.ToInt32 throws on non-numeric or out-of-range text. The catch then
                    // shows ErrorMessage, leaves numberOfProcessorsIFC unchanged and continues
                    // with the remaining controls and tabs.
                    case "Value Number of processors":
                        var numberOfProcessors = (TextBox)item;
                        try
                        {
                            int coreNumber = Convert.ToInt32(numberOfProcessors.Text);
                            // 0 and anything below -1 are replaced by the machine's processor
                            // count; -1 and positive values are kept. For example, "0" or "-5"
                            // becomes Environment.ProcessorCount, and "-1" stays -1.
                            if (coreNumber == 0 || coreNumber < -1)
                            {
                                EndPoints.Common.CommonVariablesIFC.numberOfProcessorsIFC = System.Environment.ProcessorCount;
                            }
                            else
                            {
                                EndPoints.Common.CommonVariablesIFC.numberOfProcessorsIFC = coreNumber;
                            }
                        }
                        catch
                        {
                            ErrorMessage();
                        }
                        
                        break;
                    default:
                        break;
                }
            }

            foreach (Control item in TabControl.TabPages[1].Controls)
            {
                switch (item.Name)
                {
                    case "Value Default IFC Element type 2x3":
                        var defaultIFCElementType = (ComboBox)item;
                        EndPoints.Common.CommonVariablesIFC.defaultIFCElementType2x3 = defaultIFCElementType.SelectedIndex;
                        break;
                    case "Value Default IFC UDA value type 2x3":
                        var defaultIFCElementTypeUdaType = (ComboBox)item;
                        EndPoints.Common.CommonVariablesIFC.defaultIFCUDAType2x3 = defaultIFCElementTypeUdaType.SelectedIndex;
                        break;
                    default:
                        break;
                }
            }

            foreach (Control item in TabControl.TabPages[2].Controls)
            {
                switch (item.Name)
                {
                    case "Value Default IFC Element type 4":
                        var defaultIFCElementType = (ComboBox)item;
                        EndPoints.Common.CommonVariablesIFC.defaultIFCElementType4 = defaultIFCElementType.SelectedIndex;
                        break;
                    case "Value Default IFC UDA value type 4":
                        var defaultIFCElementTypeUdaType = (ComboBox)item;
                        EndPoints.Common.CommonVariablesIFC.defaultIFCUDAType4 = defaultIFCElementTypeUdaType.SelectedIndex;
                        break;
                    case "Value Export as tesselation 4":
                        var IFCTesselation = (ComboBox)item;
                        EndPoints.Common.CommonVariablesIFC.tesselationExportSettings4 = IFCTesselation.SelectedIndex;
                        break;
                    default:
                        break;
                }
            }

            foreach (Control item in TabControl.TabPages[3].Controls)
            {
                switch (item.Name)
                {
                    case "Value Default IFC Element type 4.3":
                        var defaultIFCElementType = (ComboBox)item;
                        EndPoints.Common.CommonVariablesIFC.defaultIFCElementType4x3 = defaultIFCElementType.SelectedIndex;
                        break;
                    case "Value Default IFC UDA value type 4.3":
                        var defaultIFCElementTypeUdaType = (ComboBox)item;
                        EndPoints.Common.CommonVariablesIFC.defaultIFCUDAType4x3 = defaultIFCElementTypeUdaType.SelectedIndex;
                        break;
                    case "Value Export as tesselation 4.3":
                        var IFCTesselation = (ComboBox)item;
                        EndPoints.Common.CommonVariablesIFC.tesselationExportSettings4x3 = IFCTesselation.SelectedIndex;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Shown from SetValues when the processor count text cannot be converted.
        /// </summary>
        private void ErrorMessage()
        {
            MessageBox.Show("Wrong input. Check values.");
        }

        /// <summary>
        /// Returns the "name" of every settings line, in file order and including duplicates, as
        /// object[] so it can go straight into ComboBox.Items.AddRange. A missing file is first
        /// created containing only the serialized "Default" settings.
        /// </summary>
        private object[] LoadSettingsNames()
        {
            List<object> names = new List<object>();
            var settingsFilePath = Path.Combine(Path.GetDirectoryName(CommonVariables.assemblyPath), CommonVariablesIFC.settingsFileName);
            if (!File.Exists(settingsFilePath))
            {
                var defaultSerialization = CommonVariablesIFC.Serialize("Default");
                File.WriteAllText(settingsFilePath, defaultSerialization);
            }
            var fileLines = File.ReadAllLines(settingsFilePath);
            foreach (var line in fileLines)
            {
                try
                {
                    // Blank or malformed lines, lines without a "name" (the indexer gives null, so
                    // AsValue throws), and names that are not strings all throw. The empty catch
                    // skips them.
                    var serializedLine = System.Text.Json.Nodes.JsonNode.Parse(line);
                    names.Add((string)serializedLine["name"].AsValue());
                }
                catch { }
            }
            return names.ToArray();
        }

        /// <summary>
        /// Reverse of SetValues: writes the CommonVariablesIFC values into the controls found by
        /// the same names. Setting SelectedIndex outside -1 to Items.Count - 1 throws
        /// ArgumentOutOfRangeException, and nothing here catches it.
        /// </summary>
        private void LoadSettings()
        {
            foreach (Control item in TabControl.TabPages[0].Controls)
            {
                switch (item.Name)
                {
                    case "Value Author name":
                        ((TextBox)item).Text = CommonVariablesIFC.authorName;
                        break;
                    case "Value Organization":
                        ((TextBox)item).Text = CommonVariablesIFC.organization;
                        break;
                    case "Value Organization address":
                        ((TextBox)item).Text = Convert.ToString(CommonVariablesIFC.organizationAddress);
                        break;
                    case "Value Authorization name":
                        ((TextBox)item).Text = Convert.ToString(CommonVariablesIFC.authorizationName);
                        break;
                    case "Value Authorization mailing address":
                        ((TextBox)item).Text = Convert.ToString(CommonVariablesIFC.authorizationMailingAddress);
                        break;
                    case "Value Default element color":
                        ((ComboBox)item).SelectedIndex = (int)Convert.ToInt16(CommonVariablesIFC.defaultElementColor);
                        break;
                    case "Value IFC facility part by path":
                        ((CheckBox)item).Checked = CommonVariablesIFC.facilityPartByPath;
                        break;
                    case "Value Rotation in radians":
                        ((CheckBox)item).Checked = CommonVariablesIFC.radians;
                        break;
                    case "Value Parallel":
                        ((CheckBox)item).Checked = CommonVariablesIFC.multiThreadsIFC;
                        break;
                    case "Value Number of processors":
                        ((TextBox)item).Text = Convert.ToString(CommonVariablesIFC.numberOfProcessorsIFC);
                        break;
                    default:
                        break;
                }
            }

            foreach (Control item in TabControl.TabPages[1].Controls)
            {
                switch (item.Name)
                {
                    case "Value Default IFC Element type 2x3":
                        ((ComboBox)item).SelectedIndex = CommonVariablesIFC.defaultIFCElementType2x3;
                        break;
                    case "Value Default IFC UDA value type 2x3":
                        ((ComboBox)item).SelectedIndex = CommonVariablesIFC.defaultIFCUDAType2x3;
                        break;
                    default:
                        break;
                }
            }

            foreach (Control item in TabControl.TabPages[2].Controls)
            {
                switch (item.Name)
                {
                    case "Value Default IFC Element type 4":
                        ((ComboBox)item).SelectedIndex = CommonVariablesIFC.defaultIFCElementType4;
                        break;
                    case "Value Default IFC UDA value type 4":
                        ((ComboBox)item).SelectedIndex = CommonVariablesIFC.defaultIFCUDAType4;
                        break;
                    case "Value Export as tesselation 4":
                        ((ComboBox)item).SelectedIndex = CommonVariablesIFC.tesselationExportSettings4;
                        break;
                    default:
                        break;
                }
            }

            foreach (Control item in TabControl.TabPages[3].Controls)
            {
                switch (item.Name)
                {
                    case "Value Default IFC Element type 4.3":
                        ((ComboBox)item).SelectedIndex = CommonVariablesIFC.defaultIFCElementType4x3;
                        break;
                    case "Value Default IFC UDA value type 4.3":
                        ((ComboBox)item).SelectedIndex = CommonVariablesIFC.defaultIFCUDAType4x3;
                        break;
                    case "Value Export as tesselation 4.3":
                        ((ComboBox)item).SelectedIndex = CommonVariablesIFC.tesselationExportSettings4x3;
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion

        #region Button actions

        /// <summary>
        /// Applies the control values to CommonVariablesIFC and leaves the dialog open.
        /// </summary>
        private void SetButtonClicked(object sender, EventArgs e)
        {
            SetValues();
        }

        /// <summary>
        /// Applies the values before closing, so the caller sees DialogResult.OK with the statics
        /// already updated.
        /// </summary>
        private void SetCloseButtonClicked(object sender, EventArgs e)
        {
            SetValues();

            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Saves the current control values under the name typed or selected in the Settings combo
        /// box. An existing line with that name is replaced; otherwise a new line is appended.
        /// </summary>
        private void SaveButtonClicked(object sender, EventArgs e)
        {
            var settingsSelectionComboBox = new ComboBox();
            string settingsName = null;
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i].Name == "Settings")
                {
                    settingsSelectionComboBox = Controls[i] as ComboBox;
                    settingsName = settingsSelectionComboBox.Text;
                }
            }
            // settingsName stays null only when no form-level control named Settings was found.
            if (settingsName != null)
            {
                // SetValues runs first so the serialization reflects what is on screen rather than
                // the previous static values.
                SetValues();
                var serializedSettings = CommonVariablesIFC.Serialize(settingsName);

                var settingsFilePath = Path.Combine(Path.GetDirectoryName(CommonVariables.assemblyPath), CommonVariablesIFC.settingsFileName);
                if (File.Exists(settingsFilePath))
                {
                    var fileLines = File.ReadAllLines(settingsFilePath);
                    bool exists = false;
                    // Only the first line with a matching name is replaced, because of the break.
                    // Lines that fail to parse are kept unchanged in fileLines.
                    for (int i = 0; i < fileLines.Length; i++)
                    {
                        try
                        {
                            var checkName = (string)System.Text.Json.Nodes.JsonNode.Parse(fileLines[i])["name"].AsValue();
                            if (checkName == settingsName)
                            {
                                exists = true;
                                fileLines[i] = serializedSettings;
                                break;
                            }
                        }
                        catch { }
                    }
                    if (exists)
                    {
                        // Rewrites the whole file, joining lines with "\n".
                        File.WriteAllText(settingsFilePath, String.Join("\n", fileLines));
                    }
                    else
                    {
                        // The name is also added to the combo box so it can be loaded again
                        // without reopening the dialog.
                        File.AppendAllText(settingsFilePath, System.Environment.NewLine + serializedSettings);
                        settingsSelectionComboBox.Items.Add(settingsName);
                    }
                }
                else
                {
                    // AppendAllText creates the file. Its content starts with a newline, so the
                    // first line is blank, and LoadSettingsNames skips it through its catch.
                    File.AppendAllText(settingsFilePath, System.Environment.NewLine + serializedSettings);
                    settingsSelectionComboBox.Items.Add(settingsName);
                }
            }
            else
            {
                _ = MessageBox.Show("No settings name was defined.");
            }
        }

        /// <summary>
        /// Recreates the default file if needed, passes the selected name and all file lines to
        /// CommonVariablesIFC.Deserialize, and then LoadSettings shows the resulting static values
        /// in the controls.
        /// </summary>
        private void LoadButtonClicked(object sender, EventArgs e)
        {
            var settingsFilePath = Path.Combine(Path.GetDirectoryName(CommonVariables.assemblyPath), CommonVariablesIFC.settingsFileName);
            string settingsName = null;
            if (!File.Exists(settingsFilePath))
            {
                var defaultSerialization = CommonVariablesIFC.Serialize("Default");
                File.WriteAllText(settingsFilePath, defaultSerialization);
            }
            var fileLines = File.ReadAllLines(settingsFilePath);
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i].Name == "Settings")
                {
                    settingsName = (Controls[i] as ComboBox).Text;
                }
            }

            if (settingsName != null)
            {
                CommonVariablesIFC.Deserialize(settingsName, fileLines);
                LoadSettings();
            }
            else
            {
                _ = MessageBox.Show("No settings name was selected.");
            }
        }

        /// <summary>
        /// Closes with OK without calling SetValues, so edits not applied with Set are discarded.
        /// </summary>
        private void CloseButtonClicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Removes every line whose name matches the Settings combo box text and rewrites the file,
        /// then refills the combo box with the remaining names and selects the first if any remain.
        /// Nothing changes when the file is missing.
        /// </summary>
        private void DeleteButtonClicked(object sender, EventArgs e)
        {
            var settingsSelectionComboBox = new ComboBox();
            string settingsName = null;
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i].Name == "Settings")
                {
                    settingsSelectionComboBox = Controls[i] as ComboBox;
                    settingsName = settingsSelectionComboBox.Text;
                }
            }
            if (settingsName != null)
            {
                SetValues();
                var serializedSettings = CommonVariablesIFC.Serialize(settingsName);

                var settingsFilePath = Path.Combine(Path.GetDirectoryName(CommonVariables.assemblyPath), CommonVariablesIFC.settingsFileName);
                if (File.Exists(settingsFilePath))
                {
                    var fileLinesOut = new List<string>();
                    var namesOut = new List<string>();
                    var fileLines = File.ReadAllLines(settingsFilePath);
                    // Lines that fail to parse are never added to fileLinesOut, so rewriting the
                    // file drops them along with the deleted entries.
                    for (int i = 0; i < fileLines.Length; i++)
                    {
                        try
                        {
                            var checkName = System.Text.Json.Nodes.JsonNode.Parse(fileLines[i]);
                            if ((string)checkName["name"].AsValue() != settingsName)
                            {
                                namesOut.Add((string)checkName["name"].AsValue());
                                fileLinesOut.Add(fileLines[i]);
                            }
                        }
                        catch { }
                    }
                    File.WriteAllLines(settingsFilePath, fileLinesOut);
                    settingsSelectionComboBox.Items.Clear();
                    settingsSelectionComboBox.Items.AddRange(namesOut.ToArray());
                    if (namesOut.Count > 0) 
                    {
                        settingsSelectionComboBox.SelectedIndex = 0;
                    }

                }
            }
            else
            {
                _ = MessageBox.Show("No settings name was defined.");
            }
        }
        #endregion

        #region GUI Values
        /// <summary>
        /// The x and y parameters shadow the layout fields of the same name; the caller passes the
        /// row position.
        /// </summary>
        private TextBox AddTextBox(string name, string text, int xCoor, int yCoor)
        {
            TextBox textBox = new TextBox { Name = name, Text = text, Location = new System.Drawing.Point(xCoor, yCoor), Size = new System.Drawing.Size(160, 10) };
            return textBox;
        }

        private CheckBox AddCheckBox(string name, bool check, int xCoor, int yCoor)
        {
            CheckBox checkBox = new CheckBox { Name = name, Checked = check, Location = new System.Drawing.Point(xCoor, yCoor), Size = new System.Drawing.Size(100, 15) };
            return checkBox;
        }

        /// <summary>
        /// Items are added before SelectedIndex is set, so initValue must lie between -1 and
        /// items.Length - 1, or construction throws ArgumentOutOfRangeException. DropDownList
        /// restricts input to the listed items, which keeps SelectedIndex meaningful for SetValues.
        /// </summary>
        private ComboBox AddComboBox(string name, int initValue, object[] items, int xCoor, int yCoor)
        {
            ComboBox comboBox = new ComboBox { Name = name };
            comboBox.Items.AddRange(items);
            comboBox.SelectedIndex = initValue;
            comboBox.Location = new System.Drawing.Point(xCoor, yCoor);
            comboBox.Size = new System.Drawing.Size(250, 15);
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            return comboBox;
        }
        #endregion
    }
}
