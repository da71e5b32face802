/*
 * A plain ApplicationException subtype whose two constructors pass the message, and optionally an
 * inner exception, straight to the base class.
 */
using System;

namespace X.AliFaFa.Funcs.Reporst.AliFaFaException
{
	/// <summary>
	/// 超出最大发布产品数量
	/// </summary>
	public class OverMaxPostItemException : ApplicationException
	{
		public OverMaxPostItemException(string msg)
			: base(msg)
		{
		}

		public OverMaxPostItemException(string msg, Exception innerException)
			: base(msg, innerException)
		{
		}
	}
}
