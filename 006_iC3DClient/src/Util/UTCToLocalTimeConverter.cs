/*
 * WPF value converter that passes a DateTime through DateTimeUtil.GetLocalTime for display; it
 * works one way only, since ConvertBack throws.
 */
using System;
using System.Windows.Data;
using log4net;

namespace iC3D_Client.Util
{
    public class UTCToLocalTimeConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This is an unboxing cast, so a null or non-DateTime value throws instead of
            // converting.
            DateTime dbtime = (DateTime)value;

            return DateTimeUtil.GetLocalTime(dbtime);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
