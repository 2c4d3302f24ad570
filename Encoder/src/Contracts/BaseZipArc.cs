/*
 * Base class for archivers that stores, from its constructor, whether Base64 encoding is used.
 */
namespace Contracts
{
	public abstract class BaseZipArc
	{
		protected bool _isUseBase64Encoding;
		protected BaseZipArc(bool isUseBase64Encoding)
		{
			this._isUseBase64Encoding = isUseBase64Encoding;
		}
	}
}
