// Stands in for the GraphLib plotting library, which no package registry serves: only the
// members that frmGraph calls, written from those calls. The display paints each data source
// in its own band, stacked top to bottom; there is no playback, moving grid or other layout.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace GraphLib
{
    public struct SamplePoint
    {
        public float x;
        public float y;
    }

    public class DataSource
    {
        private float minY, maxY, gridY;

        public string Name { get; set; }
        public Color GraphColor { get; set; }
        // frmGraph turns X on and Y off, the one way this stand-in draws.
        public bool AutoScaleX { get; set; }
        public bool AutoScaleY { get; set; }
        public SamplePoint[] Samples { get; private set; } = new SamplePoint[0];

        public int Length
        {
            get { return Samples.Length; }
            set { Samples = new SamplePoint[value]; }
        }

        public void SetDisplayRangeY(float min, float max)
        {
            minY = min;
            maxY = max;
        }

        public void SetGridDistanceY(float distance)
        {
            gridY = distance;
        }

        internal void Draw(Graphics g, Rectangle band, PlotterDisplayEx display)
        {
            Func<float, float> toY = v => band.Bottom - (v - minY) * band.Height / (maxY - minY);
            g.SetClip(band);
            using (Pen dashed = new Pen(display.DashedGridColor) { DashStyle = DashStyle.Dash })
            using (Pen solid = new Pen(display.SolidGridColor))
            {
                for (float v = (float)Math.Ceiling(minY / gridY) * gridY; v <= maxY; v += gridY)
                {
                    g.DrawLine(v == 0 ? solid : dashed, band.Left, toY(v), band.Right, toY(v));
                }
            }
            using (Brush text = new SolidBrush(GraphColor))
            {
                g.DrawString(Name, display.Font, text, band.Left + 4, band.Top + 2);
            }
            if (Samples.Length > 1)
            {
                float minX = Samples.Min(p => p.x), maxX = Samples.Max(p => p.x);
                PointF[] line = Array.ConvertAll(Samples, p => new PointF(band.Left + (p.x - minX) * band.Width / (maxX - minX), toY(p.y)));
                using (Pen pen = new Pen(GraphColor))
                {
                    g.DrawLines(pen, line);
                }
            }
        }
    }

    public class PlotterGraphPaneEx
    {
        public enum LayoutMode
        {
            VERTICAL_ARRANGED
        }
    }

    public class PlotterDisplayEx : Control
    {
        public Color BackgroundColorTop { get; set; }
        public Color BackgroundColorBot { get; set; }
        public Color SolidGridColor { get; set; }
        public Color DashedGridColor { get; set; }
        // Kept and not used: there is no playback and no moving grid.
        public float PlaySpeed { get; set; }
        public bool ShowMovingGrid { get; set; }
        public PlotterGraphPaneEx.LayoutMode PanelLayout { get; set; }
        public SmoothingMode Smoothing { get; set; }
        public List<DataSource> DataSources { get; } = new List<DataSource>();

        public bool DoubleBuffering
        {
            get { return DoubleBuffered; }
            set { DoubleBuffered = value; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle area = ClientRectangle;
            using (Brush back = new LinearGradientBrush(area, BackgroundColorTop, BackgroundColorBot, LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(back, area);
            }
            e.Graphics.SmoothingMode = Smoothing;
            // VERTICAL_ARRANGED: a band each, top to bottom in DataSources order.
            for (int k = 0; k < DataSources.Count; k++)
            {
                int top = area.Height * k / DataSources.Count;
                DataSources[k].Draw(e.Graphics, new Rectangle(0, top, area.Width, area.Height * (k + 1) / DataSources.Count - top), this);
            }
            base.OnPaint(e);
        }
    }
}
