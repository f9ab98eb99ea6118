// Stand-in for the outside chart library (Dundas.Charting.WinControl): the chart control, its data
// binding, sorting, image saving and a plain renderer with System.Drawing. One horizontal row per
// point, the first at the top; no 3D, scroll bars or hot regions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Dundas.Charting.WinControl
{
    public class Chart : Control, ISupportInitialize
    {
        private static readonly Color[] Palette = { Color.SteelBlue, Color.DarkOrange, Color.SeaGreen, Color.Firebrick, Color.SlateBlue, Color.Goldenrod };

        public ElementCollection<Series> Series = new ElementCollection<Series>();
        public ElementCollection<ChartArea> ChartAreas = new ElementCollection<ChartArea>();
        public ElementCollection<Legend> Legends = new ElementCollection<Legend> { new Legend() };
        public DataManipulator DataManipulator;
        public PrintingManager Printing;
        public bool AlwaysRecreateHotregions;

        public Chart()
        {
            DataManipulator = new DataManipulator(this);
            Printing = new PrintingManager(this);
            BackColor = Color.White;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public void BeginInit() { }
        public void EndInit() { }

        // One series for each field other than xField, named after it; each row of the source
        // adds one point to every series, labelled with the row's xField value.
        public void DataBindTable(IEnumerable source, string xField)
        {
            bool bSeriesMade = false;
            int nFirst = Series.Count;
            foreach (IDataRecord row in source)
            {
                if (!bSeriesMade) MakeSeries(row, xField);
                bSeriesMade = true;
                string label = row[xField].ToString();
                int s = nFirst;
                for (int i = 0; i < row.FieldCount; i++)
                {
                    if (row.GetName(i) == xField) continue;
                    double y = row.IsDBNull(i) ? 0 : Convert.ToDouble(row.GetValue(i));
                    Series[s++].Points.Add(new DataPoint { AxisLabel = label, YValues = new[] { y } });
                }
            }
            // A query with no rows still gives the chart its series.
            if (!bSeriesMade && source is IDataRecord) MakeSeries((IDataRecord)source, xField);
            Invalidate();
        }

        private void MakeSeries(IDataRecord record, string xField)
        {
            for (int i = 0; i < record.FieldCount; i++)
            {
                if (record.GetName(i) != xField) Series.Add(new Series { Name = record.GetName(i) });
            }
        }

        public void SaveAsImage(string path, ChartImageFormat format)
        {
            using (Bitmap bmp = new Bitmap(Width, Height))
            using (Graphics g = Graphics.FromImage(bmp))
            using (FileStream fs = File.Create(path))
            {
                g.Clear(BackColor);
                Draw(g, new Rectangle(0, 0, Width, Height));
                // The format argument is ignored and the file is always PNG, where the library
                // writes the format it is asked for.
                bmp.Save(fs, ImageFormat.Png);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics, ClientRectangle);
        }

        private Color SeriesColor(int i)
        {
            return Series[i].Color.IsEmpty ? Palette[i % Palette.Length] : Series[i].Color;
        }

        internal void Draw(Graphics g, Rectangle bounds)
        {
            if (Series.Count == 0 || ChartAreas.Count == 0) return;
            // Of the axes only AxisY's maximum and strip lines are read here: Reverse, Interval,
            // CustomLabels, scroll bars and the legend's docking and position change nothing,
            // whereas the library applies them.
            Axis axisY = ChartAreas[0].AxisY;
            // Only StackedBar series whose colour is not Transparent are drawn, stacked left to
            // right. Series of any other type, such as Bar, never appear in this stub, though the
            // library draws them.
            List<int> stacked = Enumerable.Range(0, Series.Count)
                .Where(i => Series[i].Type == SeriesChartType.StackedBar && SeriesColor(i) != Color.Transparent).ToList();
            int nRows = Series[0].Points.Count;

            // The legend: the series names in their colours, in as many lines as they need.
            const int nLabelWidth = 150, nPad = 10, nLineHeight = 18;
            var legend = new List<KeyValuePair<int, Point>>();
            int x = bounds.Left + nLabelWidth, nLegendLines = 0;
            foreach (int i in stacked.Where(i => Series[i].ShowInLegend))
            {
                int w = 16 + (int)g.MeasureString(Series[i].Name, Font).Width + 12;
                if (nLegendLines == 0 || x + w > bounds.Right - nPad)
                {
                    x = bounds.Left + nLabelWidth;
                    nLegendLines++;
                }
                legend.Add(new KeyValuePair<int, Point>(i, new Point(x, nLegendLines - 1)));
                x += w;
            }

            Rectangle plot = Rectangle.FromLTRB(bounds.Left + nLabelWidth, bounds.Top + nPad,
                bounds.Right - nPad, bounds.Bottom - nPad - nLegendLines * nLineHeight);
            int nLegendTop = plot.Bottom + nPad / 2;
            foreach (var item in legend)
            {
                int y = nLegendTop + item.Value.Y * nLineHeight;
                using (Brush b = new SolidBrush(SeriesColor(item.Key))) g.FillRectangle(b, item.Value.X, y + 3, 12, 10);
                g.DrawString(Series[item.Key].Name, Font, Brushes.Black, item.Value.X + 16, y);
            }
            if (nRows == 0 || plot.Width <= 0 || plot.Height <= 0) return;

            double dMax = axisY.IsMaximumSet ? axisY.Maximum : 0;
            if (!axisY.IsMaximumSet)
            {
                for (int p = 0; p < nRows; p++) dMax = Math.Max(dMax, stacked.Sum(i => Math.Max(0, Series[i].Points[p].YValues[0])));
                foreach (StripLine line in axisY.StripLines) dMax = Math.Max(dMax, line.IntervalOffset);
                dMax = dMax <= 0 ? 100 : dMax * 1.05;
                axisY.DrawnMaximum = dMax;
            }
            float fScale = (float)(plot.Width / dMax);
            float fRow = (float)plot.Height / nRows;

            StringFormat center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            StringFormat right = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap };
            g.DrawLine(Pens.Gray, plot.Left, plot.Top, plot.Left, plot.Bottom);
            for (int p = 0; p < nRows; p++)
            {
                RectangleF row = new RectangleF(plot.Left, plot.Top + p * fRow, plot.Width, fRow);
                g.DrawString(Series[0].Points[p].AxisLabel, Font, Brushes.Black,
                    new RectangleF(bounds.Left, row.Top, nLabelWidth - 5, fRow), right);
                float fLeft = plot.Left;
                foreach (int i in stacked)
                {
                    DataPoint pt = Series[i].Points[p];
                    float w = (float)(Math.Max(0, pt.YValues[0]) * fScale);
                    RectangleF seg = new RectangleF(fLeft, row.Top + fRow * 0.15f, w, fRow * 0.7f);
                    using (Brush b = new SolidBrush(SeriesColor(i))) g.FillRectangle(b, seg);
                    string text = string.IsNullOrEmpty(pt.Label) && Series[i].ShowLabelAsValue ? pt.YValues[0].ToString() : pt.Label;
                    if (w > 0 && !string.IsNullOrEmpty(text)) g.DrawString(text, Font, Brushes.Black, seg, center);
                    fLeft += w;
                }
            }
            foreach (StripLine line in axisY.StripLines)
            {
                float fX = plot.Left + (float)(line.IntervalOffset * fScale);
                using (Brush b = new SolidBrush(line.BackColor)) g.FillRectangle(b, fX, plot.Top, Math.Max(2f, (float)(line.StripWidth * fScale)), plot.Height);
            }
        }
    }

    public class DataManipulator
    {
        private readonly Chart chart;

        internal DataManipulator(Chart chart)
        {
            this.chart = chart;
        }

        // Orders the first listed series' points by sortBy ("Y1" or "AxisLabel") and gives every
        // other listed series the same reordering, so the points of one row stay together.
        public void Sort(PointsSortOrder order, string sortBy, string seriesNames)
        {
            Series[] series = seriesNames.Split(',').Select(n => chart.Series[n.Trim()]).ToArray();
            DataPointCollection points = series[0].Points;
            IEnumerable<int> indices = Enumerable.Range(0, points.Count);
            IOrderedEnumerable<int> sorted;
            if (sortBy == "AxisLabel")
            {
                sorted = order == PointsSortOrder.Ascending
                    ? indices.OrderBy(i => points[i].AxisLabel, StringComparer.CurrentCulture)
                    : indices.OrderByDescending(i => points[i].AxisLabel, StringComparer.CurrentCulture);
            }
            else
            {
                sorted = order == PointsSortOrder.Ascending
                    ? indices.OrderBy(i => points[i].YValues[0])
                    : indices.OrderByDescending(i => points[i].YValues[0]);
            }
            int[] newOrder = sorted.ToArray();
            foreach (Series s in series)
            {
                DataPoint[] old = s.Points.ToArray();
                s.Points.Clear();
                s.Points.AddRange(newOrder.Select(i => old[i]));
            }
            chart.Invalidate();
        }
    }

    public class PrintingManager
    {
        private readonly Chart chart;

        internal PrintingManager(Chart chart)
        {
            this.chart = chart;
        }

        public void PrintPaint(Graphics graphics, Rectangle position)
        {
            chart.Draw(graphics, position);
        }
    }
}
