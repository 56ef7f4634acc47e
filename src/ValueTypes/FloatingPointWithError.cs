/*
 * Carries a device reading together with an optional, already localised error message; any
 * non-empty message marks the value as an error and replaces it with NaN.
 */
namespace Jalmenex.MxProtocolCommon.ValueTypes
{
    /// <summary>
    /// Класс для работы с данными из параметров, где могут хранится ошибки соответствующие типу данных из устройства.
    /// </summary>
    public class FloatingPointWithError
    {
        /// <summary>
        /// Создает параметр для отображения непосредственно значения из устройства и конвертирует
        /// недопустимые значения в <see cref="double.NaN"/> вместе с единым сообщением об ошибке для всех ошибочных значений.
        /// </summary>
        /// <param name="value">Значение, полученное из устройства.</param>
        /// <param name="errorMessage">Сообщение об ошибке, должно быть уже локализованным.</param>
        /// <seealso cref="Value"/>
        /// <seealso cref="ErrorMessage"/>
        public FloatingPointWithError(double value, string errorMessage = "")
        {
            // ErrorMessage has to be set first because IsError reads it on the next line; in the
            // other order every value would be kept. Example: (5.0, "") keeps 5.0, while (5.0,
            // "Overflow") stores NaN; a null message counts as no error.
            this.ErrorMessage = errorMessage;
            this.Value = IsError ? double.NaN : value;
        }

        /// <summary>
        /// Возвращает значение, полученное непосредственно от устройства, ошибочные значения конвертируются в <see cref="double.NaN"/>.
        /// </summary>
        public double Value { get; }
        /// <summary>
        /// Возвращает сообщение об ошибке вместо значения из устройства, если оно не корректно.
        /// </summary>
        /// <seealso cref="IsError"/>
        public string ErrorMessage { get; }
        /// <summary>
        /// Значение равно <c>true</c>, если данные не корректны.
        /// </summary>
        public bool IsError => !string.IsNullOrEmpty(ErrorMessage);
    }
}
