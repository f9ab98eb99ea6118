// Stand-in for the outside chart library (Dundas.Charting.WinControl): the chart's elements,
// with only the members that the program uses.
using System.Collections.Generic;
using System.Drawing;

namespace Dundas.Charting.WinControl
{
    public enum SeriesChartType { Bar, StackedBar }
    public enum ChartDashStyle { Solid, Dot }
    public enum LegendDocking { Top, Bottom }
    public enum ScrollBarButtonStyle { SmallScroll }
    public enum PointsSortOrder { Ascending, Descending }
    public enum ChartImageFormat { Png }

    public class NamedElement
    {
        public string Name = "Default";
    }

    // A list of chart elements that can also be looked up by name.
    public class ElementCollection<T> : List<T> where T : NamedElement
    {
        public T this[string name]
        {
            // A name that matches no element gives null in this stub, where the library throws an
            // ArgumentException.
            get { return Find(e => e.Name == name); }
        }
    }

    public class DataPoint
    {
        public string AxisLabel = "";
        public string Label = "";
        public double[] YValues = { 0 };
        private readonly Dictionary<string, string> attributes = new Dictionary<string, string>();

        public void SetAttribute(string name, string value)
        {
            attributes[name] = value;
        }

        public string GetAttribute(string name)
        {
            string value;
            return attributes.TryGetValue(name, out value) ? value : null;
        }
    }

    public class DataPointCollection : List<DataPoint>
    {
        public void Add(double y)
        {
            Add(new DataPoint { YValues = new[] { y } });
        }
    }

    public class Series : NamedElement
    {
        public DataPointCollection Points = new DataPointCollection();
        public SeriesChartType Type;
        public bool ShowLabelAsValue;
        public bool ShowInLegend = true;
        public Color Color = Color.Empty;
        public Color[] PaletteCustomColors;
        private readonly Dictionary<string, string> customAttributes = new Dictionary<string, string>();

        public string this[string name]
        {
            get { return customAttributes.ContainsKey(name) ? customAttributes[name] : null; }
            set { customAttributes[name] = value; }
        }
    }

    public class ElementPosition
    {
        public float X, Y, Width, Height;
        public bool Auto = true;

        public ElementPosition() { }

        public ElementPosition(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }

    public class Grid { public ChartDashStyle LineStyle; }
    public class TickMark { public bool Enabled = true; }
    public class LabelStyle { public bool Enabled = true; }

    public class AxisScrollBar
    {
        public bool Enabled;
        public double Size;
        public ScrollBarButtonStyle Buttons;
    }

    public class StripLine
    {
        public Color BackColor;
        public double IntervalOffset;
        public double StripWidth;
    }

    public class CustomLabel
    {
        public double From, To;
        public string Text;
    }

    public class CustomLabelsCollection : List<CustomLabel>
    {
        public void Add(double from, double to, string text)
        {
            Add(new CustomLabel { From = from, To = to, Text = text });
        }
    }

    public class Axis
    {
        public bool Reverse;
        public double Interval;
        public Color LineColor = Color.Black;
        public Grid MajorGrid = new Grid();
        public TickMark MajorTickMark = new TickMark();
        public LabelStyle LabelStyle = new LabelStyle();
        public AxisScrollBar ScrollBar = new AxisScrollBar();
        public List<StripLine> StripLines = new List<StripLine>();
        public CustomLabelsCollection CustomLabels = new CustomLabelsCollection();
        private double maximum = double.NaN;
        // The maximum that the chart last drew with, while none is set.
        internal double DrawnMaximum = double.NaN;

        // NaN means automatic: the axis then reads back the maximum it was last drawn with.
        public double Maximum
        {
            get { return double.IsNaN(maximum) ? DrawnMaximum : maximum; }
            set { maximum = value; }
        }

        internal bool IsMaximumSet
        {
            get { return !double.IsNaN(maximum); }
        }
    }

    public class ChartArea : NamedElement
    {
        public Axis AxisX = new Axis();
        public Axis AxisY = new Axis();
        public Axis AxisY2 = new Axis();
        public ElementPosition Position = new ElementPosition();
        public ElementPosition InnerPlotPosition = new ElementPosition();

        public void ReCalc() { }
    }

    public class Legend : NamedElement
    {
        public StringAlignment Alignment;
        public LegendDocking Docking;
        public bool Enabled = true;
        public ElementPosition Position = new ElementPosition();
        public Color BackColor = Color.Empty;
    }

    public class ChartImage { }

    public class ChartPaintEventArgs : System.EventArgs { }
}
