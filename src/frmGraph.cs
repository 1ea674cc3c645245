/*
 * Plots a recorded force-feedback trace on a GraphLib plotter, with the compression controls laid
 * out beneath it. The constructor only builds the layout. TakeData then adds the data sources and
 * fills them: shaft force, the current strength as a percentage, and optionally a curve computed
 * from an optimal strength value. Each call appends new sources but writes only to indexes 0 to 2.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GraphLib;
using System.Drawing.Drawing2D;

namespace WindowsFormsApplication1
{
    public class frmGraph : Form
    {
        private IContainer components = null;
        private PlotterDisplayEx display;
        private GroupBox groupBox1;
        private Label label2;
        private ComboBox cboApply;
        private Label label1;
        private NumericUpDown nudRatio;
        private Label label3;
        private NumericUpDown nudThres;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmGraph));
            this.display = new PlotterDisplayEx();
            this.groupBox1 = new GroupBox();
            this.label1 = new Label();
            this.cboApply = new ComboBox();
            this.label2 = new Label();
            this.nudThres = new NumericUpDown();
            this.label3 = new Label();
            this.nudRatio = new NumericUpDown();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)(this.nudThres)).BeginInit();
            ((ISupportInitialize)(this.nudRatio)).BeginInit();
            this.SuspendLayout();
            // 
            // display
            // 
            this.display.BackColor = Color.Black;
            this.display.BackgroundColorBot = Color.Black;
            this.display.BackgroundColorTop = Color.FromArgb(64, 64, 64);
            this.display.DashedGridColor = Color.DarkGray;
            this.display.DoubleBuffering = true;
            this.display.Location = new Point(0, 0);
            this.display.Name = "display";
            this.display.PlaySpeed = 0.5F;
            this.display.ShowMovingGrid = false;
            this.display.Size = new Size(998, 622);
            this.display.SolidGridColor = Color.DarkGray;
            this.display.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.nudRatio);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.nudThres);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cboApply);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new Point(11, 628);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(976, 44);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Force feedback compression (currently not applicable to iRacing)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(14, 19);
            this.label1.Name = "label1";
            this.label1.Size = new Size(48, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Apply to:";
            // 
            // cboApply
            // 
            this.cboApply.FormattingEnabled = true;
            this.cboApply.Location = new Point(68, 17);
            this.cboApply.Name = "cboApply";
            this.cboApply.Size = new Size(139, 21);
            this.cboApply.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(223, 20);
            this.label2.Name = "label2";
            this.label2.Size = new Size(74, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Threshold (%):";
            // 
            // nudThres
            // 
            this.nudThres.Location = new Point(303, 17);
            this.nudThres.Name = "nudThres";
            this.nudThres.Size = new Size(38, 20);
            this.nudThres.TabIndex = 3;
            this.nudThres.Value = new decimal(new int[] { 80, 0, 0, 0 });
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(358, 20);
            this.label3.Name = "label3";
            this.label3.Size = new Size(60, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Ratio (X:1):";
            // 
            // nudRatio
            // 
            this.nudRatio.Location = new Point(424, 17);
            this.nudRatio.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.nudRatio.Name = "nudRatio";
            this.nudRatio.Size = new Size(38, 20);
            this.nudRatio.TabIndex = 5;
            this.nudRatio.Value = new decimal(new int[] { 4, 0, 0, 0 });
            // 
            // frmGraph
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(999, 677);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.display);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmGraph";
            this.Text = "FFB Analysis";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((ISupportInitialize)(this.nudThres)).EndInit();
            ((ISupportInitialize)(this.nudRatio)).EndInit();
            this.ResumeLayout(false);
        }

        public frmGraph()
        {
            InitializeComponent();
        }

        /// <summary>
        /// shaft and perc must each hold at least len values, and perc is a fraction that gets
        /// scaled to percent. Passing -1 for optimal skips the third channel.
        /// </summary>
        public void TakeData(double[] shaft, double[] perc, int len, double optimal, double current)
        {
            int channelCount = 2;

            display.DataSources.Add(new DataSource());
            display.PanelLayout = PlotterGraphPaneEx.LayoutMode.VERTICAL_ARRANGED;
            display.Smoothing = SmoothingMode.AntiAlias;
            display.DataSources[0].Name = "Shaft force (Nm)";
            display.DataSources[0].GraphColor = Color.FromArgb(0, 198, 255);
            // These fixed ranges apply because AutoScaleY is set to false in the loop below.
            display.DataSources[0].SetDisplayRangeY(-70, 70);

            display.DataSources.Add(new DataSource());
            display.DataSources[1].Name = "Current FFB strength [" + current + "] (%)";
            display.DataSources[1].GraphColor = Color.FromArgb(255, 96, 0);
            display.DataSources[1].SetDisplayRangeY(-101, 101);


            // -1 is the marker for no optimal value. channelCount then stays 2, and every later
            // loop touches only sources 0 and 1.
            if (optimal != -1)
            {
                display.DataSources.Add(new DataSource());
                display.DataSources[2].Name = "Optimal FFB strength [" + optimal + "] (%)";
                display.DataSources[2].GraphColor = Color.FromArgb(174, 255, 0);
                display.DataSources[2].SetDisplayRangeY(-101, 101);
                channelCount = 3;
            }

            for (int ch = 0; ch < channelCount; ch++)
            {
                display.DataSources[ch].Length = len;
                display.DataSources[ch].AutoScaleY = false;
                display.DataSources[ch].AutoScaleX = true;
                // With the ±101 ranges, a distance of 25 puts grid lines at 25 percent steps.
                display.DataSources[ch].SetGridDistanceY(25);
            }

            for (int i = 0; i < len; i++)
            {
                display.DataSources[0].Samples[i].x = i;
                display.DataSources[1].Samples[i].x = i;
                if (channelCount == 3)
                {
                    display.DataSources[2].Samples[i].x = i;
                }

                display.DataSources[0].Samples[i].y = (float)shaft[i];
                display.DataSources[1].Samples[i].y = (float)perc[i] * 100;

                if (channelCount == 3)
                {
                    // Squaring drops the sign, so the branch restores it. Example: shaft 1.7 and
                    // optimal 100 give a scaled value of 1, then sqrt(1 − e^-1) ≈ 0.795, which
                    // plots as 79.5. A shaft of 0 gives 0, and large forces approach ±100.
                    if (shaft[i] >= 0)
                    {
                        display.DataSources[2].Samples[i].y = (float)Math.Sqrt(1 - Math.Exp(-Math.Pow(shaft[i] * optimal * 0.01 / 1.7, 2))) * 100;
                    }
                    else
                    {
                        display.DataSources[2].Samples[i].y = (float)Math.Sqrt(1 - Math.Exp(-Math.Pow(shaft[i] * optimal * 0.01 / 1.7, 2))) * -100;
                    }
                }
            }
        }
    }
}
