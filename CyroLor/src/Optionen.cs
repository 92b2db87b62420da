/*
 * Shows the stored settings in a dialog, lets the user change them and writes them back on OK. The
 * constructor builds the controls while init is false, so MassChanged ignores the change events
 * the designer setup raises. On Load, the Configuration values are copied into the controls and
 * MassChanged runs once to pick the unit. Each later unit change converts the displayed lengths
 * from the old factor, held in aktFaktor, to the new one. On an OK result, FinishedDialog divides
 * the values by that factor over 100 and writes them back to the same Configuration.
 */
using System;
using System.Windows.Forms;
using Brivelin.Preview;
using Brivelin.CyGUI.Base;
using Brivelin.CyVisu.Public;
using Brivelin.CyMath;

namespace CyroLor
{
	/// <summary>
	/// Representation of a Settingsform, where User can change some "crucial" parameters
	/// </summary>
    public class Optionen : CyDialog
    {
        private Label lblRadius;
        private GroupBox gBSnap;
        private FolderBrowserDialog folderBrowserDialog1;
        private GroupBox groupBox1;
        private RadioButton rBMassInch;
        private RadioButton rBMassMM;
        /// <summary>
        /// The unit factor the numeric controls currently display; MassChanged converts from it to
        /// the new factor and then replaces it, and FinishedDialog divides by it over 100.
        /// </summary>
        private Faktor aktFaktor;
        private GroupBox gBCatPath;
        private Button btnChangeCatPath;
        private TextBox txtCatPath;
        private GroupBox gbExportOptions;
        private CheckBox cbViewExport;
        private NumericUpDown nmSnapradius;
        private RadioButton rbMassM;
        private RadioButton rbMassCm;
        private System.ComponentModel.IContainer components;
        private GroupBox groupBox3;
        private CheckBox cbPoints;
        private CheckBox cbEdges;
        private GroupBox gbPlanungsflaeche;
        private Label lblBaseAreaWidth;
        private Label lblBaseAreaLength;
        private Label label2;
        private Label lblaenge;
        private NumericUpDown nmPlanungsbreite;
        private NumericUpDown nmPlanungslaenge;
        private ToolTip toolTip;
        private GroupBox groupBox2;
        private RadioButton rbRaytraceHigh;
        private RadioButton rbRaytraceLow;
        private RadioButton rbRaytraceMedium;
        private Label lblRadiusUnit;
        private GroupBox groupBox4;
        private CheckBox cbCross;

        /// <summary>
        /// Read on Load and written on an OK result; the dialog keeps no separate copy of the
        /// settings.
        /// </summary>
        private readonly Configuration _cfg;

        /// <summary>
        /// Starts true, but the constructor clears it at once and sets it again after setup;
        /// MassChanged also clears it while it runs.
        /// </summary>
        private bool init = true;

        /// <summary>
        /// Constructor of Settingsform
        /// </summary>
        /// <param name="configuration">
        ///   Pass the current Preferences
        /// </param>
        public Optionen(Configuration configuration)
        {
            // The unit handlers return early while init is false, so the designer setup cannot
            // trigger a conversion on half-built controls.
            init = false; //Init verhindert, dass die es bei der initialisierung an zu vielen stellen crasht
            _cfg = configuration;
            // This wires ValueChanged and CheckedChanged to MassChanged, so it must run while init
            // is false.
            InitializeComponent();
            // The tooltip holds the full path so a long path stays readable when the text box is
            // too narrow.
            txtCatPath.Text = configuration.CatalogPath;
            toolTip.SetToolTip(this.txtCatPath, this.txtCatPath.Text);
            // From here on, unit changes convert values, including the call made inside Load.
            init = true;
        }

        /// <summary>
        /// Method gets called, if the Object is disposed
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The container owns the tooltip, so disposing it frees the tooltip with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialisesmethod
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Optionen));
            this.lblRadius = new System.Windows.Forms.Label();
            this.gBSnap = new System.Windows.Forms.GroupBox();
            this.lblRadiusUnit = new System.Windows.Forms.Label();
            this.nmSnapradius = new System.Windows.Forms.NumericUpDown();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rBMassInch = new System.Windows.Forms.RadioButton();
            this.rBMassMM = new System.Windows.Forms.RadioButton();
            this.rbMassM = new System.Windows.Forms.RadioButton();
            this.rbMassCm = new System.Windows.Forms.RadioButton();
            this.gBCatPath = new System.Windows.Forms.GroupBox();
            this.btnChangeCatPath = new System.Windows.Forms.Button();
            this.txtCatPath = new System.Windows.Forms.TextBox();
            this.gbExportOptions = new System.Windows.Forms.GroupBox();
            this.cbViewExport = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cbPoints = new System.Windows.Forms.CheckBox();
            this.cbEdges = new System.Windows.Forms.CheckBox();
            this.gbPlanungsflaeche = new System.Windows.Forms.GroupBox();
            this.lblBaseAreaWidth = new System.Windows.Forms.Label();
            this.lblBaseAreaLength = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblaenge = new System.Windows.Forms.Label();
            this.nmPlanungsbreite = new System.Windows.Forms.NumericUpDown();
            this.nmPlanungslaenge = new System.Windows.Forms.NumericUpDown();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rbRaytraceHigh = new System.Windows.Forms.RadioButton();
            this.rbRaytraceLow = new System.Windows.Forms.RadioButton();
            this.rbRaytraceMedium = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.cbCross = new System.Windows.Forms.CheckBox();
            this.gBSnap.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmSnapradius)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.gBCatPath.SuspendLayout();
            this.gbExportOptions.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.gbPlanungsflaeche.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmPlanungsbreite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nmPlanungslaenge)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblRadius
            // 
            resources.ApplyResources(this.lblRadius, "lblRadius");
            this.lblRadius.Name = "lblRadius";
            // 
            // gBSnap
            // 
            this.gBSnap.Controls.Add(this.lblRadiusUnit);
            this.gBSnap.Controls.Add(this.nmSnapradius);
            this.gBSnap.Controls.Add(this.lblRadius);
            resources.ApplyResources(this.gBSnap, "gBSnap");
            this.gBSnap.Name = "gBSnap";
            this.gBSnap.TabStop = false;
            // 
            // lblRadiusUnit
            // 
            resources.ApplyResources(this.lblRadiusUnit, "lblRadiusUnit");
            this.lblRadiusUnit.Name = "lblRadiusUnit";
            // 
            // nmSnapradius
            // 
            this.nmSnapradius.DecimalPlaces = 3;
            resources.ApplyResources(this.nmSnapradius, "nmSnapradius");
            this.nmSnapradius.Maximum = new decimal(new int[] {
            400,
            0,
            0,
            0});
            this.nmSnapradius.Name = "nmSnapradius";
            this.nmSnapradius.ValueChanged += new System.EventHandler(this.MassChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rBMassInch);
            this.groupBox1.Controls.Add(this.rBMassMM);
            this.groupBox1.Controls.Add(this.rbMassM);
            this.groupBox1.Controls.Add(this.rbMassCm);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // rBMassInch
            // 
            resources.ApplyResources(this.rBMassInch, "rBMassInch");
            this.rBMassInch.Name = "rBMassInch";
            this.rBMassInch.CheckedChanged += new System.EventHandler(this.MassChanged);
            // 
            // rBMassMM
            // 
            resources.ApplyResources(this.rBMassMM, "rBMassMM");
            this.rBMassMM.Name = "rBMassMM";
            this.rBMassMM.CheckedChanged += new System.EventHandler(this.MassChanged);
            // 
            // rbMassM
            // 
            resources.ApplyResources(this.rbMassM, "rbMassM");
            this.rbMassM.Name = "rbMassM";
            this.rbMassM.CheckedChanged += new System.EventHandler(this.MassChanged);
            // 
            // rbMassCm
            // 
            resources.ApplyResources(this.rbMassCm, "rbMassCm");
            this.rbMassCm.Name = "rbMassCm";
            this.rbMassCm.CheckedChanged += new System.EventHandler(this.MassChanged);
            // 
            // gBCatPath
            // 
            this.gBCatPath.Controls.Add(this.btnChangeCatPath);
            this.gBCatPath.Controls.Add(this.txtCatPath);
            resources.ApplyResources(this.gBCatPath, "gBCatPath");
            this.gBCatPath.Name = "gBCatPath";
            this.gBCatPath.TabStop = false;
            this.toolTip.SetToolTip(this.gBCatPath, resources.GetString("gBCatPath.ToolTip"));
            // 
            // btnChangeCatPath
            // 
            this.btnChangeCatPath.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnChangeCatPath, "btnChangeCatPath");
            this.btnChangeCatPath.Name = "btnChangeCatPath";
            this.btnChangeCatPath.UseVisualStyleBackColor = false;
            this.btnChangeCatPath.Click += new System.EventHandler(this.btnChangeCatPath_Click);
            // 
            // txtCatPath
            // 
            resources.ApplyResources(this.txtCatPath, "txtCatPath");
            this.txtCatPath.Name = "txtCatPath";
            // 
            // gbExportOptions
            // 
            this.gbExportOptions.Controls.Add(this.cbViewExport);
            resources.ApplyResources(this.gbExportOptions, "gbExportOptions");
            this.gbExportOptions.Name = "gbExportOptions";
            this.gbExportOptions.TabStop = false;
            // 
            // cbViewExport
            // 
            resources.ApplyResources(this.cbViewExport, "cbViewExport");
            this.cbViewExport.Name = "cbViewExport";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cbPoints);
            this.groupBox3.Controls.Add(this.cbEdges);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // cbPoints
            // 
            resources.ApplyResources(this.cbPoints, "cbPoints");
            this.cbPoints.Name = "cbPoints";
            // 
            // cbEdges
            // 
            resources.ApplyResources(this.cbEdges, "cbEdges");
            this.cbEdges.Name = "cbEdges";
            // 
            // gbPlanungsflaeche
            // 
            this.gbPlanungsflaeche.Controls.Add(this.lblBaseAreaWidth);
            this.gbPlanungsflaeche.Controls.Add(this.lblBaseAreaLength);
            this.gbPlanungsflaeche.Controls.Add(this.label2);
            this.gbPlanungsflaeche.Controls.Add(this.lblaenge);
            this.gbPlanungsflaeche.Controls.Add(this.nmPlanungsbreite);
            this.gbPlanungsflaeche.Controls.Add(this.nmPlanungslaenge);
            resources.ApplyResources(this.gbPlanungsflaeche, "gbPlanungsflaeche");
            this.gbPlanungsflaeche.Name = "gbPlanungsflaeche";
            this.gbPlanungsflaeche.TabStop = false;
            // 
            // lblBaseAreaWidth
            // 
            resources.ApplyResources(this.lblBaseAreaWidth, "lblBaseAreaWidth");
            this.lblBaseAreaWidth.Name = "lblBaseAreaWidth";
            // 
            // lblBaseAreaLength
            // 
            resources.ApplyResources(this.lblBaseAreaLength, "lblBaseAreaLength");
            this.lblBaseAreaLength.Name = "lblBaseAreaLength";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // lblaenge
            // 
            resources.ApplyResources(this.lblaenge, "lblaenge");
            this.lblaenge.Name = "lblaenge";
            // 
            // nmPlanungsbreite
            // 
            resources.ApplyResources(this.nmPlanungsbreite, "nmPlanungsbreite");
            this.nmPlanungsbreite.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nmPlanungsbreite.Name = "nmPlanungsbreite";
            this.toolTip.SetToolTip(this.nmPlanungsbreite, resources.GetString("nmPlanungsbreite.ToolTip"));
            // 
            // nmPlanungslaenge
            // 
            resources.ApplyResources(this.nmPlanungslaenge, "nmPlanungslaenge");
            this.nmPlanungslaenge.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nmPlanungslaenge.Name = "nmPlanungslaenge";
            this.toolTip.SetToolTip(this.nmPlanungslaenge, resources.GetString("nmPlanungslaenge.ToolTip"));
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rbRaytraceHigh);
            this.groupBox2.Controls.Add(this.rbRaytraceLow);
            this.groupBox2.Controls.Add(this.rbRaytraceMedium);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // rbRaytraceHigh
            // 
            resources.ApplyResources(this.rbRaytraceHigh, "rbRaytraceHigh");
            this.rbRaytraceHigh.Name = "rbRaytraceHigh";
            // 
            // rbRaytraceLow
            // 
            resources.ApplyResources(this.rbRaytraceLow, "rbRaytraceLow");
            this.rbRaytraceLow.Name = "rbRaytraceLow";
            // 
            // rbRaytraceMedium
            // 
            resources.ApplyResources(this.rbRaytraceMedium, "rbRaytraceMedium");
            this.rbRaytraceMedium.Name = "rbRaytraceMedium";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.cbCross);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // cbCross
            // 
            resources.ApplyResources(this.cbCross, "cbCross");
            this.cbCross.Name = "cbCross";
            // 
            // Optionen
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.gbPlanungsflaeche);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.gBCatPath);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gBSnap);
            this.Controls.Add(this.gbExportOptions);
            this.Name = "Optionen";
            this.Load += new System.EventHandler(this.Optionen_Load);
            this.FinishedDialog += new Brivelin.CyGUI.Base.CyFinishDialogEventHandler(this.Optionen_FinishedDialog);
            this.Controls.SetChildIndex(this.gbExportOptions, 0);
            this.Controls.SetChildIndex(this.gBSnap, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.gBCatPath, 0);
            this.Controls.SetChildIndex(this.groupBox3, 0);
            this.Controls.SetChildIndex(this.gbPlanungsflaeche, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.groupBox4, 0);
            this.gBSnap.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nmSnapradius)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.gBCatPath.ResumeLayout(false);
            this.gBCatPath.PerformLayout();
            this.gbExportOptions.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.gbPlanungsflaeche.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nmPlanungsbreite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nmPlanungslaenge)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.ResumeLayout(false);

		}

        #region EventHandler

        /// <summary>
        /// EventHandler of Form.Load-Event
        /// </summary>
        private void Optionen_Load(object sender, EventArgs e)
        {
            // These decimal places hold only if MassChanged finds no matching unit case; each of
            // its four cases sets its own places.
            nmPlanungslaenge.DecimalPlaces = _cfg.DecimalPlaces;
            nmPlanungsbreite.DecimalPlaces = _cfg.DecimalPlaces;
            nmSnapradius.DecimalPlaces = _cfg.DecimalPlaces;

            // MassChanged later overwrites these labels with the Faktor name.
            lblBaseAreaLength.Text = _cfg.MeasureUnit;
            lblBaseAreaWidth.Text = _cfg.MeasureUnit;
            lblRadiusUnit.Text = _cfg.MeasureUnit;

            cbViewExport.Checked = _cfg.ViewExport;
            cbCross.Checked = _cfg.CrossVisible;

            // Each box shows one bit of the flag set; Grid has no box because saving always sets
            // it.
            cbEdges.Checked = (_cfg.SnapFlag & SnapFlags.Edges)==SnapFlags.Edges;
            cbPoints.Checked = (_cfg.SnapFlag & SnapFlags.Points) == SnapFlags.Points;

            switch (_cfg.RtQuality)
            {
                case AntialiasMode.Low:
                    rbRaytraceLow.Checked = true;
                    break;

                case AntialiasMode.Medium:
                    rbRaytraceMedium.Checked = true;
                    break;

                case AntialiasMode.High:
                    rbRaytraceHigh.Checked = true;
                    break;

                // Any other quality value is shown as Low and is saved as Low if the user
                // confirms.
                default:
                    rbRaytraceLow.Checked = true;
                    break;
            }

            // Factor is stored as a fraction and the Faktor enum holds hundredths of it, e.g. a
            // factor of 0.1 becomes 10; the cast fails silently if the product matches no enum
            // member.
            aktFaktor = (Faktor)(int)Util.Round(_cfg.Factor*100, 0);

            // Run before the values are assigned so the DecimalPlaces and unit labels match the
            // current unit; the conversion inside works on still-zero values.
            MassChanged(sender, e);

            // Assigning a value outside Minimum or Maximum throws, and the snap maximum was just
            // set to the unit factor by MassChanged.
            nmSnapradius.Value = _cfg.ConvertUnit(_cfg.SnapRadius);
            // These controls allow at most 100000, so a converted value above that throws.
            nmPlanungslaenge.Value = _cfg.ConvertUnit(_cfg.DefaultBaseX);
            nmPlanungsbreite.Value = _cfg.ConvertUnit(_cfg.DefaultBaseY);
        }

        /// <summary>
        /// This method just updates the settingsform, when a measurement is chosen
        /// </summary>
        private void MassChanged(object sender, EventArgs e)
        {
            //Init verhindert, dass die es bei der initialisierung an zu vielen stellen crasht
            if (!init)
                return;

            // Cleared so that checking a radio button below, which raises CheckedChanged again,
            // does not re-enter this method.
            init = false;

            //Umrechnung in andere maßeinheiten

            Faktor tF = Convert.ToBoolean(rbMassCm.Checked == true ? 1 : 0) ? Faktor.cm : Convert.ToBoolean(rBMassMM.Checked == true ? 1 : 0) ? Faktor.mm : Convert.ToBoolean(rbMassM.Checked == true ? 1 : 0) ? Faktor.m : Convert.ToBoolean(rBMassInch.Checked == true ? 1 : 0) ? Faktor.inch : (Faktor)(int)Util.Round(_cfg.Factor * 100, 0);

            // The snap radius is computed before Maximum changes so the old value is converted
            // from the previous unit.
            decimal snapRadius;

            // A factor that matches none of the four cases leaves the radios and decimal places as
            // they are, but the conversion and the snap Maximum still use it.
            switch(tF)
            {
                case Faktor.m:
                    rbMassM.Checked = true;
                    // DecimalPlaces is set before the conversion below, so the rounding uses the
                    // new unit's precision, e.g. 3 places for metres and 0 for millimetres.
                    nmPlanungslaenge.DecimalPlaces = 3;
                    nmPlanungsbreite.DecimalPlaces = 3;
                    nmSnapradius.DecimalPlaces = 3;
                    break;

                 case Faktor.cm:
                    rbMassCm.Checked = true;
                    nmPlanungslaenge.DecimalPlaces = 1;
                    nmPlanungsbreite.DecimalPlaces = 1;
                    nmSnapradius.DecimalPlaces = 1;
                    break;

                case Faktor.mm:
                    rBMassMM.Checked = true;
                    nmPlanungslaenge.DecimalPlaces = 0;
                    nmPlanungsbreite.DecimalPlaces = 0;
                    nmSnapradius.DecimalPlaces =0;
                    break;

                case Faktor.inch:
                    rBMassInch.Checked = true;
                    nmPlanungslaenge.DecimalPlaces = 2;
                    nmPlanungsbreite.DecimalPlaces = 2;
                    nmSnapradius.DecimalPlaces = 2;
                    break;
            }

            // Converts from the previous unit to the new one: value / old factor * new factor,
            // e.g. 250 in cm with factors 10 and 100 gives 25.0 after a switch from cm to a
            // factor-100 unit; width is rounded to the length control's decimal places.
            nmPlanungslaenge.Value = (decimal)Util.Round((double)(((nmPlanungslaenge.Value / (decimal)(int)aktFaktor) * (decimal)(int)tF)), nmPlanungslaenge.DecimalPlaces);
            nmPlanungsbreite.Value = (decimal)Util.Round((double)(((nmPlanungsbreite.Value / (decimal)(int)aktFaktor) * (decimal)(int)tF)), nmPlanungslaenge.DecimalPlaces);
            // Decimal division throws DivideByZeroException if aktFaktor is zero, which happens
            // when the stored factor rounds to 0.
            snapRadius = (nmSnapradius.Value / (decimal)(int)aktFaktor) * (decimal)(int)tF;

            // The snap radius is limited to the numeric value of the unit factor, so its allowed
            // range changes with the unit.
            nmSnapradius.Maximum = (decimal)(int)tF;
            // The old value was at most the old factor, so the converted value is at most the new
            // factor and fits the limit set just above.
            nmSnapradius.Value = snapRadius;
            // Both labels get the member name; for an undefined value GetName returns null while
            // ToString gives the number.
            lblBaseAreaWidth.Text = Enum.GetName(typeof(Faktor), tF);
            lblBaseAreaLength.Text = ((Faktor)tF).ToString();
            lblRadiusUnit.Text = lblBaseAreaLength.Text;
            // Must be updated last so that the next change converts from this unit.
            aktFaktor = tF;
            init = true;
        }

        /// <summary>
        /// Eventhandler of Button.Click, which opens an folderbrowserdialog, to set the catalogpath
        /// </summary>
        private void btnChangeCatPath_Click(object sender,System.EventArgs e)
        {
            // Browsing starts at the current path; if the user cancels, the text stays as it was.
            folderBrowserDialog1.ShowNewFolderButton = false;
            folderBrowserDialog1.SelectedPath = txtCatPath.Text;
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                txtCatPath.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        /// <summary>
        /// EventHandler of Form.FinishedDialog-Event which saves the preferences made by the user
        /// </summary>
        private void Optionen_FinishedDialog(object sender, CyFinishDialogEventArgs e)
        {
            // Any other result drops every edit and leaves the configuration unchanged.
            if (e.Result == DialogResult.OK)
            {
                // Several checks may run, the last checked button wins; only one radio can be
                // checked in the group.
                if (rBMassMM.Checked == true) _cfg.MeasureUnit = ResourceHelper.GetString("rsMM");
                // Millimetres and inches use localised resource strings, while m and cm are stored
                // as literal text.
                if (rBMassInch.Checked == true) _cfg.MeasureUnit = ResourceHelper.GetString("rsInch");
                if (rbMassM.Checked == true) _cfg.MeasureUnit = "m";
                if (rbMassCm.Checked == true) _cfg.MeasureUnit = "cm";

                // Divides by factor/100 to return to the stored base unit, the inverse of the
                // conversion applied on load.
                _cfg.SnapRadius = (double)(nmSnapradius.Value / ((decimal)(int)aktFaktor / 100));

                // This is the same inverse as for the snap radius, done in double arithmetic. For
                // example, a factor whose int value is 1000 turns a shown 2500 into 2500 / 10 =
                // 250.
                _cfg.DefaultBaseY = (double)nmPlanungsbreite.Value / ((int)aktFaktor / 100d);
                _cfg.DefaultBaseX = (double)nmPlanungslaenge.Value / ((int)aktFaktor / 100d);
                
                // Settings after Close are still written because Close only ends the dialog; the
                // handler keeps running.
                Close();

                // Grid snapping is always set; edges and points are added as flags.
                _cfg.SnapFlag = SnapFlags.Grid;

                // The edge and point bits are ORed onto the Grid value set just above.
                if (cbEdges.Checked)
                    _cfg.SnapFlag |= SnapFlags.Edges;

                if (cbPoints.Checked)
                    _cfg.SnapFlag |= SnapFlags.Points;

                // If neither low nor medium is checked the quality is stored as high.
                _cfg.RtQuality = (rbRaytraceLow.Checked) ? AntialiasMode.Low : ((rbRaytraceMedium.Checked) ? AntialiasMode.Medium : AntialiasMode.High);
                _cfg.SnapFlag = _cfg.SnapFlag;
                _cfg.ViewExport = cbViewExport.Checked;
                // The path is saved as the text box shows it, whether the user typed it or picked
                // it.
                _cfg.CatalogPath = txtCatPath.Text;
                _cfg.CrossVisible = cbCross.Checked;
                _cfg.ViewExport = cbViewExport.Checked;
            }
        }

        #endregion EventHandler

        /// <summary>
        /// Readonly Property, returns the currently selected measure factor
        /// </summary>
        public Faktor Factor
        {
            // Returns the factor last applied by MassChanged, or the one derived on Load; before
            // Load it is the enum's default value.
            get
            {
                return aktFaktor;
            }
        }
    }
}
