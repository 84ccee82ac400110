// Stand-in for the .NET Framework chart control (System.Windows.Forms.DataVisualization), which
// Mono ships only as an unimplemented shell. It keeps the members the program calls: series bound
// to a data source or filled point by point, and a plain drawing of candlestick and point series.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum ChartValueType { Auto }

    public enum SeriesChartType { Point, Candlestick }

    public class Grid
    {
        public Color LineColor { get; set; }
    }

    public class Axis
    {
        public Grid MajorGrid { get; } = new Grid();
        public bool IsStartedFromZero { get; set; } = true;
    }

    public class ChartArea
    {
        public string Name { get; set; }
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
    }

    public class Legend
    {
        public string Name { get; set; }
        public bool Enabled { get; set; } = true;
    }

    public class DataPoint
    {
        public object XValue;
        public double[] YValues;
    }

    public class DataPointCollection : List<DataPoint>
    {
        public DataPoint AddXY(object xValue, params object[] yValue)
        {
            DataPoint point = new DataPoint { XValue = xValue, YValues = yValue.Select(y => Convert.ToDouble(y)).ToArray() };
            Add(point);
            return point;
        }
    }

    public class Series
    {
        private readonly Dictionary<string, string> _properties = new Dictionary<string, string>();

        public string Name { get; set; }
        public string XValueMember { get; set; }
        public ChartValueType XValueType { get; set; }
        public SeriesChartType ChartType { get; set; }
        public string YValueMembers { get; set; }
        /// <summary>
        /// CustomProperties is only stored in this stub and never feeds the string indexer, whereas
        /// the real Series parses this text into the same named properties that the indexer reads
        /// and writes.
        /// </summary>
        public string CustomProperties { get; set; }
        public Color Color { get; set; } = Color.SteelBlue;
        public int BorderWidth { get; set; } = 1;
        public string LegendText { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();

        public string this[string name]
        {
            get { return _properties.TryGetValue(name, out string value) ? value : null; }
            set { _properties[name] = value; }
        }
    }

    public class SeriesCollection : List<Series>
    {
        public Series this[string name]
        {
            get { return this.First(s => s.Name == name); }
        }

        public Series Add(string name)
        {
            Series series = new Series { Name = name };
            Add(series);
            return series;
        }
    }

    public class Chart : Control, ISupportInitialize
    {
        public List<ChartArea> ChartAreas { get; } = new List<ChartArea>();
        public List<Legend> Legends { get; } = new List<Legend>();
        public SeriesCollection Series { get; } = new SeriesCollection();
        public object DataSource { get; set; }

        public Chart()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Fills every series that names its members with one point per item of DataSource (data
        /// rows or objects with those properties).
        /// </summary>
        public void DataBind()
        {
            foreach (Series series in Series.Where(s => !string.IsNullOrEmpty(s.XValueMember)))
            {
                series.Points.Clear();
                string[] yMembers = series.YValueMembers.Split(',');
                foreach (object item in (IEnumerable)DataSource)
                {
                    object[] yValues = yMembers.Select(m => ValueOf(item, m.Trim())).ToArray();
                    series.Points.AddXY(ValueOf(item, series.XValueMember), yValues);
                }
            }
            Invalidate();
        }

        private static object ValueOf(object item, string member)
        {
            if (item is System.Data.DataRow row)
            {
                return row[member];
            }
            return item.GetType().GetProperty(member).GetValue(item);
        }

        // 캔들은 순서대로 놓고, 점 계열은 같은 X 의 캔들 위치에 그린다.
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The real chart draws axes, grid lines, legends and labels, and colors candles from
            // the PriceUpColor and PriceDownColor custom properties; this stub draws none of
            // those. It draws only the first candlestick series and every point series, uses fixed
            // green or red candles, and skips any point whose X value matches no candle.
            Series candles = Series.FirstOrDefault(s => s.ChartType == SeriesChartType.Candlestick);
            if (candles == null || candles.Points.Count == 0)
            {
                return;
            }
            List<double> all = Series.SelectMany(s => s.Points).SelectMany(p => p.YValues).ToList();
            double max = all.Max(), min = all.Min();
            if (max == min)
            {
                max += 1;
            }
            float slot = (float)Width / candles.Points.Count;
            Func<double, float> y = v => (float)(4 + (max - v) / (max - min) * (Height - 8));
            Dictionary<string, int> index = new Dictionary<string, int>();
            for (int i = 0; i < candles.Points.Count; i++)
            {
                DataPoint p = candles.Points[i];
                float x = slot * i + slot / 2;
                bool up = p.YValues[3] >= p.YValues[2];
                using (Pen pen = new Pen(up ? Color.LimeGreen : Color.Red))
                using (Brush brush = new SolidBrush(pen.Color))
                {
                    e.Graphics.DrawLine(pen, x, y(p.YValues[0]), x, y(p.YValues[1]));
                    float top = y(Math.Max(p.YValues[2], p.YValues[3]));
                    e.Graphics.FillRectangle(brush, x - Math.Max(1, slot / 3), top, Math.Max(1, slot * 2 / 3), Math.Max(1, y(Math.Min(p.YValues[2], p.YValues[3])) - top));
                }
                index[Convert.ToString(p.XValue)] = i;
            }
            foreach (Series series in Series.Where(s => s.ChartType == SeriesChartType.Point))
            {
                using (Brush brush = new SolidBrush(series.Color))
                {
                    foreach (DataPoint p in series.Points.Where(p => index.ContainsKey(Convert.ToString(p.XValue))))
                    {
                        float x = slot * index[Convert.ToString(p.XValue)] + slot / 2;
                        e.Graphics.FillEllipse(brush, x - 4, y(p.YValues[0]) - 4, 8, 8);
                    }
                }
            }
        }
    }
}
