using System;
using System.Globalization;

namespace Sigee.Utilitarios
{
    public class UtilsBd
    {
        /// <summary>
        /// The date as text in the database's format, for example "2021-03-07 15:05:09";
        /// DateTime.MinValue becomes "0001-01-01 00:00:00".
        /// </summary>
        public string ConverterParaFormatoDataBanco(DateTime data)
        {
            return data.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
