using System.Diagnostics.CodeAnalysis;

namespace Jalmenex.MxProtocolCommon.ValueTypes
{
	/// <summary>
	/// Тип для работы с параметрами, состоящими из не более чем одного символа.
	/// </summary>
	public class Enumeration
	{
		/// <summary>
		/// Инициализирует новый экземпляр данного описателя для одного символа.
		/// </summary>
		public Enumeration() { }
	}
}
