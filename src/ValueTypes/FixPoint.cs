/*
 * Keeps a fixed-point number as a raw integer plus the position of its decimal point, without
 * converting or validating either.
 */
namespace Jalmenex.MxProtocolCommon.ValueTypes
{
    /// <summary>
    /// Структура для представления числа с фиксированной позицией точки.
    /// </summary>
    public struct FixPoint
    {
        /// <summary>
        /// Создает экземпляр структуры для описания числа с фиксированной запятой.
        /// </summary>
        /// <param name="value">Целочисленное значение числа с фиксированной запятой.</param>
        /// <param name="pointPosition">Положение запятой.</param>
        public FixPoint(long value, int pointPosition) : this()
        {
            // Chaining to this() zero-initialises the struct before the auto-properties are
            // assigned.
            this.Value = value;
            this.PointPosition = pointPosition;
        }

        /// <summary>
        /// Целочисленное значение числа с фиксированной запятой.
        /// </summary>
        public long Value { get; }
        /// <summary>
        /// Положение десятичной точки.
        /// </summary>
        public int PointPosition { get; }
    }
}
