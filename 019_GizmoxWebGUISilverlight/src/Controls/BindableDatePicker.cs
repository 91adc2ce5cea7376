/*
 * A DatePicker driven by server state through a binding delegate. The delegate turns short state
 * attributes into typed properties (dates stored as tick strings, flags stored as codes), and the
 * constructor binds the picker's dependency properties to them. When the user picks a date, the
 * control sends a "ValueChange" event to the server carrying day, month and year. An optional
 * check box in the template turns the text box on and off, following the IsChecked state when the
 * template is applied and the check box's events afterwards.
 */
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows;
using System;
namespace Gizmox.WebGUI.Silverlight.Controls
{
    public class BindableDatePicker : DatePicker
    {
        /// <summary>
        /// Starts true, so the first DateSelected event after construction is consumed without
        /// being reported; later selections are considered.
        /// </summary>
        bool mblnIgnoreSelection = true;
        /// <summary>
        /// Template parts, looked up by name in OnApplyTemplate; each stays null if the template
        /// lacks it, and the handlers test for that.
        /// </summary>
        private CheckBox mobjCheckBox;
        private WatermarkedTextBox mobjTextBox;
        public static readonly DependencyProperty IsCheckedProperty;
        public static readonly DependencyProperty CheckBoxesProperty;
        public BindableDatePicker()
        {
            ThemeManager.ApplyTheme(this);
            BindingManager.SetDelegate(this, typeof(BindableDatePickerDelegate));
            // Each binding path begins with "Delegate.", so it resolves against the delegate
            // object that SetDelegate attached just above; the order matters.
            this.SetBinding(DatePicker.SelectedDateProperty, new Binding("Delegate.SelectedDate"));
            this.SetBinding(DatePicker.SelectableDateStartProperty, new Binding("Delegate.MinDate"));
            this.SetBinding(DatePicker.SelectableDateEndProperty, new Binding("Delegate.MaxDate"));
            this.SetBinding(DatePicker.FirstDayOfWeekProperty, new Binding("Delegate.FirstDayOfWeek"));
            this.SetBinding(DatePicker.IsEnabledProperty, new Binding("Delegate.IsEnabled"));
            this.SetBinding(CheckBoxesProperty, new Binding("Delegate.CheckBoxes"));
            this.SetBinding(BindableDatePicker.IsCheckedProperty, new Binding("Delegate.IsChecked"));
            DateSelected += new EventHandler<DatePickerDateChangedEventArgs>(OnDateSelected);
            this.SelectedDateFormat = DatePickerFormat.Long;
        }
        /// <summary>
        /// Both properties are registered with null metadata, so they have no change callbacks;
        /// their values reach the UI only through the reads in OnApplyTemplate.
        /// </summary>
        static BindableDatePicker()
        {
            // Register IsChecked
            IsCheckedProperty =
                DependencyProperty.Register("IsChecked", typeof(bool?), typeof(BindableDatePicker), null);

            // Register CheckBoxes
            CheckBoxesProperty =
                DependencyProperty.Register("CheckBoxes", typeof(bool), typeof(BindableDatePicker), null);
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            mobjCheckBox = GetTemplateChild("ELEMENT_CheckBox") as CheckBox;
            if (mobjCheckBox != null)
            {
                mobjCheckBox.Checked += OnChecked;
                mobjCheckBox.Unchecked += OnUnchecked;
            }
            mobjTextBox = GetTemplateChild("TextBoxElement") as WatermarkedTextBox;
            if (mobjTextBox != null)
            {
                // A tri-state value: both false and null (indeterminate) leave the date text
                // disabled.
                if (this.IsChecked == false || this.IsChecked == null)
                {
                    mobjTextBox.IsEnabled = false;
                }
            }
            if (this.CheckBoxes)
            {
                mobjCheckBox.Visibility = Visibility.Visible;
            }
        }
        private void OnUnchecked(object sender, RoutedEventArgs e)
        {
            if (mobjTextBox != null)
            {
                mobjTextBox.IsEnabled = false;
            }
        }
        private void OnChecked(object sender, RoutedEventArgs e)
        {
            if (mobjTextBox != null)
            {
                mobjTextBox.IsEnabled = true;
            }
        }
        /// <summary>
        /// A selection is forwarded only if the control is bound, binding is not suspended and a
        /// date was added. Clearing the date therefore sends nothing. A forwarded selection also
        /// enables the text box and ticks the check box.
        /// </summary>
        private void OnDateSelected(object sender, DatePickerDateChangedEventArgs e)
        {
            if (mblnIgnoreSelection)
            {
                mblnIgnoreSelection = false;
            }
            else if (BindingManager.IsBinded(this) && !BindingManager.IsSuspended && e.AddedDate.HasValue)
            {
                if (mobjTextBox != null)
                {
                    mobjTextBox.IsEnabled = true;
                }
                if (mobjCheckBox != null)
                {
                    mobjCheckBox.IsChecked = true;
                }
                // Parts are sent unpadded: day 5 of month 3 goes out as "5" and "3".
                var strDay = e.AddedDate.Value.Day.ToString();
                var strMonth = e.AddedDate.Value.Month.ToString();
                var strYear = e.AddedDate.Value.Year.ToString();
                var objEvent = BindingManager.CreateEvent(this, "ValueChange", true);
                objEvent.SetProperty("Day", strDay);
                objEvent.SetProperty("Month", strMonth);
                objEvent.SetProperty("Year", strYear);
                // The event is raised only after all three properties are set on it, so the server
                // receives them together.
                BindingManager.RaiseEvents();
            }
        }
        public bool CheckBoxes
        {
            get
            {
                return (bool)GetValue(CheckBoxesProperty);
            }
            set
            {
                SetValue(CheckBoxesProperty, value);
            }
        }
        public bool? IsChecked
        {
            get
            {
                return (bool?)GetValue(BindableDatePicker.IsCheckedProperty);
            }
            set
            {
                SetValue(BindableDatePicker.IsCheckedProperty, value);
            }
        }
        public class BindableDatePickerDelegate : BindingDelegate
        {
            /// <summary>
            /// The "DT" attribute holds a DateTime tick count as a decimal string; a value
            /// long.Parse cannot read throws here.
            /// </summary>
            public DateTime SelectedDate
            {
                get
                {
                    string strTime = this.State.GetAttribute("DT");
                    var objValue = new DateTime(long.Parse(strTime));
                    return objValue;
                }
            }
            public DateTime MinDate
            {
                get
                {
                    // An absent "MND" falls back to the ticks of DateTime.MinValue, so by default
                    // there is no lower limit; "MXD" below works the same way with MaxValue.
                    var strMinTime = State.GetAttribute("MND", DateTime.MinValue.Ticks.ToString());
                    var objMinValue = new DateTime(long.Parse(strMinTime));
                    return objMinValue;
                }
            }
            public DateTime MaxDate
            {
                get
                {
                    var strMaxTime = State.GetAttribute("MXD", DateTime.MaxValue.Ticks.ToString());
                    var objMaxValue = new DateTime(long.Parse(strMaxTime));
                    return objMaxValue;
                }
            }
            public bool IsEnabled
            {
                get
                {
                    return GetValue("En", true);
                }
            }
            /// <summary>
            /// Maps the "C" code to a tri-state: "1" (also the default) gives true, "2" gives null,
            /// and any other value gives false.
            /// </summary>
            public bool? IsChecked
            {
                get
                {
                    string strIsChecked = GetValue("C", "1");
                    switch (strIsChecked)
                    {
                        case "1":
                            return true;
                        case "2":
                            return null;
                    }
                    return false;
                }
            }
            public bool CheckBoxes
            {
                get
                {
                    // Only "1" turns the check box on, and the default is "1"; any other code
                    // gives false.
                    string strAllowNulls = GetValue("CB", "1");
                    bool blnAllowNulls = strAllowNulls == "1" ? true : false;
                    return blnAllowNulls;
                }
            }
            public DayOfWeek FirstDayOfWeek
            {
                get
                {
                    // Matches the day name exactly as DayOfWeek.ToString produces it; any
                    // unrecognised text falls back to Sunday.
                    string strFirstDayOfWeek = this.State.GetAttribute("FDW", DayOfWeek.Sunday.ToString());
                    switch (strFirstDayOfWeek)
                    {
                        case "Sunday":
                            return DayOfWeek.Sunday;
                        case "Monday":
                            return DayOfWeek.Monday;
                        case "Tuesday":
                            return DayOfWeek.Tuesday;
                        case "Wednesday":
                            return DayOfWeek.Wednesday;
                        case "Thursday":
                            return DayOfWeek.Thursday;
                        case "Friday":
                            return DayOfWeek.Friday;
                        case "Saturday":
                            return DayOfWeek.Saturday;
                        default:
                            return DayOfWeek.Sunday;
                    }
                }
            }
            /// <summary>
            /// Maps each short attribute name to the delegate property built from it, so the
            /// "Delegate.*" binding for that property re-reads it. Attributes not listed here raise
            /// nothing.
            /// </summary>
            protected override void OnAttributeChange(string strAttribute)
            {
                base.OnAttributeChange(strAttribute);
                switch (strAttribute)
                {
                    case "DT":
                        this.OnPropertyChanged("SelectedDate");
                        break;
                    case "MND":
                        this.OnPropertyChanged("MinDate");
                        break;
                    case "MXD":
                        this.OnPropertyChanged("MaxDate");
                        break;
                    case "FDW":
                        this.OnPropertyChanged("FirstDayOfWeek");
                        break;
                    case "En":
                        this.OnPropertyChanged("IsEnabled");
                        break;
                    case "CB":
                        this.OnPropertyChanged("CheckBoxes");
                        break;
                    case "C":
                        this.OnPropertyChanged("IsChecked");
                        break;
                }
            }
        }
    }
}
