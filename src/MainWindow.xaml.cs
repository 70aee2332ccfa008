/*
 * Shows two TeeChart charts stacked in one panel, one from the Direct2D assembly and one from the
 * plain WPF assembly, built and fed the same way so their frame rates can be compared. The
 * constructor creates both charts, fills them with series, and starts a 5 ms timer. On each Tick
 * the timer changes each chart's Y arrays in place, writes the measured fps into the chart's
 * header and invalidates the chart. Slider and combo changes rebuild all series through the two
 * AddSeries methods, which pause the timer and resume it only when the start/stop button reads
 * "Stop". Num_Points, trackBar1 and m_rand are shared by both chart paths.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Steema.TeeChart.WPF.Styles;

namespace FastLineWPF_Speed
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
		private Steema.TeeChart.WPFDirect2D.TChart tChartWPFDirect2D;
        private Steema.TeeChart.WPF.TChart tChartWPF;
		/// <summary>
		/// Length of every series' X and Y arrays. The update methods index up to it, so a new
		/// value only takes effect once the AddSeries methods rebuild the arrays.
		/// </summary>
		private int Num_Points = 1000;

		/// <summary>
		/// A DispatcherTimer raises Tick on the UI thread, so the tick handlers can touch the
		/// charts directly.
		/// </summary>
		private DispatcherTimer timer1 = new DispatcherTimer();

		private Random m_rand;

		public MainWindow()
		{
            // Both frame counters are switched on here so the headers have FramesPerSecond values
            // to show in the tick methods.
            Steema.TeeChart.WPFDirect2D.Utils.CalcFramesPerSecond = true;
            Steema.TeeChart.WPF.Utils.CalcFramesPerSecond = true;

            m_rand = new Random();
			// Must run before the chart setup, which adds to stackPanel, and before AddSeries,
			// which reads trackBar1 and buttonStartStop.
			this.InitializeComponent();

            this.InitializeWPFDirect2D();
            this.InitializeWPF();

			this.timer1.Tick += timer1_Tick;
			this.timer1.Interval = new TimeSpan(0, 0, 0, 0, 5);

            this.AddSeriesWPFDirect2D();
            this.AddSeriesWPF();
            
            this.Width = System.Windows.SystemParameters.PrimaryScreenWidth*0.75;
            this.Height = System.Windows.SystemParameters.PrimaryScreenHeight*0.75;
			// Starts the timer whatever the button text, whereas the AddSeries calls above resume
			// it only when the button reads Stop.
			this.timer1.Start();
		}

        private void InitializeWPF()
        {
            this.tChartWPF = new Steema.TeeChart.WPF.TChart();
            this.tChartWPF.Margin = new Thickness(0);

            // Added after the Direct2D chart, because the constructor calls InitializeWPFDirect2D
            // first.
            this.stackPanel.Children.Add(this.tChartWPF);
            this.tChartWPF.Aspect.View3D = false;
            this.tChartWPF.Panel.MarginLeft = 10;
            this.tChartWPF.Legend.Visible = false;
            this.tChartWPF.Walls.Visible = false;
            this.tChartWPF.Axes.Bottom.AxisPen.UseStyling = false;
            this.tChartWPF.Axes.Bottom.Grid.UseStyling = false;
            this.tChartWPF.Panel.Pen.UseStyling = false;
            this.tChartWPF.Panel.Bevel.Inner = Steema.TeeChart.WPF.Drawing.BevelStyles.None;
            this.tChartWPF.Panel.Bevel.Outer = Steema.TeeChart.WPF.Drawing.BevelStyles.None;
        }

		private void timer1_Tick(object sender, EventArgs e)
		{
			ThreadLoopWPFDirect2D();
            ThreadLoopWPF();
		}

		private void timer2_Tick(object sender, EventArgs e)
		{

		}

        private void InitializeWPFDirect2D()
        {

            this.tChartWPFDirect2D = new Steema.TeeChart.WPFDirect2D.TChart();

            this.tChartWPFDirect2D.Stretch = System.Windows.Media.Stretch.UniformToFill;
            this.tChartWPFDirect2D.Margin = new Thickness(0);

            

            this.stackPanel.Children.Add(this.tChartWPFDirect2D);
            this.tChartWPFDirect2D.Aspect.View3D = false;
            this.tChartWPFDirect2D.Panel.MarginLeft = 10;
            this.tChartWPFDirect2D.Legend.Visible = false;
            this.tChartWPFDirect2D.Walls.Visible = false;
            this.tChartWPFDirect2D.Axes.Bottom.AxisPen.UseStyling = false;
            this.tChartWPFDirect2D.Axes.Bottom.Grid.UseStyling = false;
            this.tChartWPFDirect2D.Panel.Pen.UseStyling = false;
            this.tChartWPFDirect2D.Panel.Bevel.Inner = Steema.TeeChart.WPFDirect2D.Drawing.BevelStyles.None;
            this.tChartWPFDirect2D.Panel.Bevel.Outer = Steema.TeeChart.WPFDirect2D.Drawing.BevelStyles.None;
        }
        
        private void AddSeriesWPF()
        {
            // Pauses ticks during the rebuild; the end of the method decides whether to resume
            // them.
            timer1.Stop();
            tChartWPF.Series.Clear();

            tChartWPF.Axes.Custom.Clear();

            // Builds one series, each with its own vertical axis, for the rounded slider value.
            for (int t = 0; t < Steema.TeeChart.WPF.Utils.Round(trackBar1.Value); t++)
            {
                Steema.TeeChart.WPF.Styles.FastLine fl1 = new Steema.TeeChart.WPF.Styles.FastLine(tChartWPF.Chart);
                fl1.DrawAllPoints = false;

                fl1.DrawAllPointsStyle = DrawAllPointsStyle.Disabled;

                fl1.LinePen.UseStyling = false;

                Steema.TeeChart.WPF.Axis axs = new Steema.TeeChart.WPF.Axis(tChartWPF.Chart);
                
                axs.AxisPen.Color = fl1.Color;
                axs.Grid.Color = fl1.Color;
                axs.Labels.Font.Color = fl1.Color;

                axs.AxisPen.UseStyling = false;
                axs.Grid.UseStyling = false;

                axs.Horizontal = false;
                // Splits the chart height into equal percentage bands. With 4 series each band is
                // 25%, so series 2 spans 50 to 75.
                axs.StartPosition = (100.0 / Steema.TeeChart.WPFDirect2D.Utils.Round(this.trackBar1.Value)) * t;
                axs.EndPosition = (100.0 / Steema.TeeChart.WPFDirect2D.Utils.Round(this.trackBar1.Value)) * (t + 1);

                axs.MaximumOffset = 7;
                axs.MinimumOffset = 7;

                fl1.CustomVertAxis = axs;
                
                tChartWPF.Axes.Custom.Add(axs);

                fl1.XValues.Count = this.Num_Points;
                // Only series 0 allocates X values, which the loop below fills with 0 to
                // Num_Points-1. Later series are assigned series 0's X array instead.
                if (t == 0)
                {
                    fl1.XValues.Value = new double[this.Num_Points];
                }
                else
                {
                    fl1.XValues.Value = this.tChartWPF[0].XValues.Value;
                }

                fl1.YValues.Count = this.Num_Points;
                fl1.YValues.Value = new double[this.Num_Points];

                // Random walk that starts in the lowest 400 of band t*1000 to (t+1)*1000. Each
                // step moves by -29.5 to +29.5 and is clamped to the band. For t = 2 it starts in
                // 2000..2399 and stays within 2000..3000.
                double value = t * 1000 + m_rand.Next(400);

                int MinValue = t * 1000;
                int MaxValue = (t + 1) * 1000;

                for (int i = 0; i < this.Num_Points; i++)
                {
                    if (t == 0)
                    {
                        fl1.XValues.Value[i] = i;
                    }

                    value += m_rand.Next(60) - 29.5;

                    if (value>MaxValue)
                    {
                        value = MaxValue;
                    }
                    else
                    {
                        if (value < MinValue)
                        {
                            value = MinValue;
                        }
                    }

                    fl1.YValues[i] = value;
                }
            }

            // Resumes only while the button reads Stop, that is, while the animation is running.
            if (this.buttonStartStop.Content.ToString() == "Stop")
            {

                this.timer1.Start();
            }

        }

        /// <summary>
        /// Same build as AddSeriesWPF, but with the Direct2D assembly's series, axis and enum
        /// types.
        /// </summary>
        private void AddSeriesWPFDirect2D()
        {
            timer1.Stop();
            tChartWPFDirect2D.Series.Clear(); 
            
            tChartWPFDirect2D.Axes.Custom.Clear();

            for (int t = 0; t < Steema.TeeChart.WPFDirect2D.Utils.Round(trackBar1.Value); t++)
            {
                Steema.TeeChart.WPFDirect2D.Styles.FastLine fl1 = new Steema.TeeChart.WPFDirect2D.Styles.FastLine(tChartWPFDirect2D.Chart); 
                fl1.DrawAllPoints = false; 

                fl1.DrawAllPointsStyle = Steema.TeeChart.WPFDirect2D.Styles.DrawAllPointsStyle.Disabled;

                fl1.LinePen.UseStyling = false;

                Steema.TeeChart.WPFDirect2D.Axis axs = new Steema.TeeChart.WPFDirect2D.Axis(tChartWPFDirect2D.Chart);
                axs.AxisPen.Color = fl1.Color; 
                axs.Grid.Color = fl1.Color;
                axs.Labels.Font.Color = fl1.Color; 
                axs.AxisPen.UseStyling = false; 
                axs.Grid.UseStyling = false; 
                axs.Horizontal = false; 
                axs.StartPosition = (100.0 / Steema.TeeChart.WPFDirect2D.Utils.Round(this.trackBar1.Value)) * t; 
                axs.EndPosition = (100.0 / Steema.TeeChart.WPFDirect2D.Utils.Round(this.trackBar1.Value)) * (t + 1); 
                axs.MaximumOffset = 7; 
                axs.MinimumOffset = 7;

                fl1.CustomVertAxis = axs; 
                tChartWPFDirect2D.Axes.Custom.Add(axs); 

                fl1.XValues.Count = this.Num_Points; 
                if (t == 0) 
                { 
                    fl1.XValues.Value = new double[this.Num_Points];
                } 
                else 
                { 
                    fl1.XValues.Value = this.tChartWPFDirect2D[0].XValues.Value; 
                } 

                fl1.YValues.Count = this.Num_Points; 
                fl1.YValues.Value = new double[this.Num_Points]; 
                double value = t * 1000 + m_rand.Next(400); 
                int MinValue = t * 1000; 
                int MaxValue = (t + 1) * 1000; 

                for (int i = 0; i < this.Num_Points; i++) 
                { 
                    if (t == 0) 
                    { 
                        fl1.XValues.Value[i] = i; 
                    } 
                    value += m_rand.Next(60) - 29.5; 
                    if (value > MaxValue) 
                    { 
                        value = MaxValue; 
                    } 
                    else 
                    { 
                        if (value < MinValue) 
                        { 
                            value = MinValue; 
                        } 
                    } 
                    fl1.YValues[i] = value; 
                } 
            }

            if (this.buttonStartStop.Content.ToString() == "Stop")
            {

                this.timer1.Start();
            }
        }

		/// <summary>
		/// Changes each series' Y array in place; the chart shows the new values after the
		/// Invalidate in ThreadLoopWPF.
		/// </summary>
		private void UpdateDataWPF()
		{
			for (int t = 0; t < this.tChartWPF.Series.Count; t++)
			{
				double[] yplot = this.tChartWPF[t].YValues.Value;

				// When checked, rotates the array left by 100 so the trace scrolls and wraps. With
				// 1000 points, old index 100 moves to 0 and old index 0 moves to 900. The rotation
				// needs at least 100 points.
				if (CBMode.IsChecked.Value)
				{
					//moving
					double[] newyvals = new double[100];

					for (int i = 0; i < 100; i++)
					{
						newyvals[i] = yplot[i];
					}

					for (int i = 0; i < this.Num_Points - 100; i++)
					{
						yplot[i] = yplot[i + 100];
					}

					for (int i = 0; i < 100; i++)
					{
						yplot[this.Num_Points - 100 + i] = newyvals[i];
					}
				}
				else
				{
					//noise
					int MinValue = t * 1000;
					int MaxValue = (t + 1) * 1000;
					for (int i = 0; i < this.Num_Points; i++)
					{
						// When unchecked, adds -15.5 to +15.5 to each point and keeps the result
						// only if it lies strictly inside series t's band; otherwise the point
						// stays as it was.
						double value = yplot[i] + m_rand.Next(32) - 15.5;
						if (value < MaxValue && value > MinValue)
						{
							yplot[i] = value;
						}
					}
				}
			}
		}

        /// <summary>
        /// Same steps as UpdateDataWPF, applied to the Direct2D chart.
        /// </summary>
        private void UpdateDataWPFDirect2D()
        {
            for (int t = 0; t < this.tChartWPFDirect2D.Series.Count; t++)
            {
                double[] yplot = this.tChartWPFDirect2D[t].YValues.Value;

                if (CBMode.IsChecked.Value)
                {
                    //moving
                    double[] newyvals = new double[100];

                    for (int i = 0; i < 100; i++)
                    {
                        newyvals[i] = yplot[i];
                    }

                    for (int i = 0; i < this.Num_Points - 100; i++)
                    {
                        yplot[i] = yplot[i + 100];
                    }

                    for (int i = 0; i < 100; i++)
                    {
                        yplot[this.Num_Points - 100 + i] = newyvals[i];
                    }
                }
                else
                {
                    //noise
                    int MinValue = t * 1000;
                    int MaxValue = (t + 1) * 1000;
                    for (int i = 0; i < this.Num_Points; i++)
                    {
                        double value = yplot[i] + m_rand.Next(32) - 15.5;
                        if (value < MaxValue && value > MinValue)
                        {
                            yplot[i] = value;
                        }
                    }
                }
            }
        }


		/// <summary>
		/// Runs on each tick: updates the data, shows the rounded fps under the assembly name in
		/// the header, and asks for a redraw with Invalidate.
		/// </summary>
		private void ThreadLoopWPFDirect2D()
		{
            UpdateDataWPFDirect2D();

            this.tChartWPFDirect2D.Header.Text = "TeeChart.WPFDirect2D.dll" + Steema.TeeChart.WPFDirect2D.Utils.NewLine + "fps: " + Steema.TeeChart.WPFDirect2D.Utils.Round(Steema.TeeChart.WPFDirect2D.Utils.FramesPerSecond).ToString();
			this.tChartWPFDirect2D.Invalidate();
		}

        /// <summary>
        /// Same steps for the plain WPF chart; on each tick it runs after the Direct2D one.
        /// </summary>
        private void ThreadLoopWPF()
        {
            UpdateDataWPF();

            this.tChartWPF.Header.Text = "TeeChart.WPF.dll" + Steema.TeeChart.WPF.Utils.NewLine + "fps: " + Steema.TeeChart.WPF.Utils.Round(Steema.TeeChart.WPF.Utils.FramesPerSecond).ToString();
            this.tChartWPF.Invalidate();
        }
        
        /// <summary>
        /// Switching to Stop rebuilds both charts, and the AddSeries methods then restart the timer
        /// because the button already reads Stop. Switching to Start only stops the timer and keeps
        /// the current data.
        /// </summary>
        private void buttonStartStop_Click(object sender, RoutedEventArgs e)
        {
            if (this.buttonStartStop.Content.ToString() == "Start")
            {
                this.buttonStartStop.Content = "Stop";
                this.AddSeriesWPFDirect2D();
                this.AddSeriesWPF();
            }
            else
            {
                this.buttonStartStop.Content = "Start";
                this.timer1.Stop();
            }
        }


		/// <summary>
		/// Shows the total point count, the series count times Num_Points; for example, 4 × 1000
		/// gives 4,000. The null check skips the update while trackBar1 is still unassigned.
		/// </summary>
		private void RefreshTotal()
		{
			if (this.trackBar1 != null)
			{
				this.label5.Content = (Steema.TeeChart.WPFDirect2D.Utils.Round(this.trackBar1.Value) * this.Num_Points).ToString("#,###");
			}
		}

		private void comboBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
            // Each combo item is a Button whose Content converts to the new point count.
            this.Num_Points = Convert.ToInt32(((Button)comboBox1.SelectedItem).Content);
			
			RefreshTotal();

            // The charts exist only after the constructor creates them following
            // InitializeComponent, so selection events raised earlier update only the label.
            if (this.tChartWPFDirect2D!=null)
            {
                this.AddSeriesWPFDirect2D();
                this.AddSeriesWPF();
            }
		}
        
		/// <summary>
		/// Applies the check box to DrawAllPoints on every series of both charts, casting each
		/// series to FastLine.
		/// </summary>
		private void checkBox1_Click(object sender, RoutedEventArgs e)
		{
            foreach (Steema.TeeChart.WPFDirect2D.Styles.FastLine fl1 in this.tChartWPFDirect2D.Series)
			{
				fl1.DrawAllPoints = this.checkBox1.IsChecked.Value;
            }

            foreach (Steema.TeeChart.WPF.Styles.FastLine fl1 in this.tChartWPF.Series)
            {
                fl1.DrawAllPoints = this.checkBox1.IsChecked.Value;
            }
        }

		/// <summary>
		/// Stops the timer and restarts it only while running. The mode is read from CBMode on each
		/// tick, so nothing else changes here.
		/// </summary>
		private void CBMode_Click(object sender, RoutedEventArgs e)
		{
			this.timer1.Stop();
			if (this.buttonStartStop.Content.ToString() == "Stop")
			{
				this.timer1.Start();
			}
		}

		/// <summary>
		/// Updates the series-count label and the total, then, once the charts exist, rebuilds both
		/// with the new number of bands.
		/// </summary>
		private void trackBar1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			this.label2.Content = Steema.TeeChart.WPFDirect2D.Utils.Round(this.trackBar1.Value).ToString();
			this.RefreshTotal();

            if (this.tChartWPFDirect2D != null)
            {
                this.AddSeriesWPFDirect2D();
                this.AddSeriesWPF();
            }
		}
    }
}
