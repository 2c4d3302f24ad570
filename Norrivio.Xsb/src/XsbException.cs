/*
 * Exception hierarchy for the package and parser code. An abstract base lets callers catch every
 * case at once, and four sealed subclasses, named for package, duplicate person, wrong title and
 * parser errors, tell the cases apart. Each type is Serializable and provides the standard
 * message, inner-exception and serialization constructors.
 */
using System;
using System.Runtime.Serialization;

namespace Norrivio.Xsb
{
	[Serializable]
	public abstract class XsbException : Exception
	{
		/// <summary>
		/// The constructors are protected because the class is abstract and can only be reached
		/// through subclasses.
		/// </summary>
		protected XsbException() { }

		protected XsbException(string message)
			: base(message)
		{ }

		protected XsbException(string message, Exception innerException)
			: base(message, innerException)
		{ }

		/// <summary>
		/// Protected so the sealed subclasses can chain their private serialization constructors to
		/// it; Exception restores the message and inner exception from the SerializationInfo.
		/// </summary>
		protected XsbException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
	}

	[Serializable]
	public sealed class XsbPackageException : XsbException
	{
		public XsbPackageException(string message)
			: base(message)
		{ }

		public XsbPackageException() { }

		public XsbPackageException(string message, Exception innerException)
			: base(message, innerException)
		{ }

		/// <summary>
		/// Private because the class is sealed; only the serialization runtime reaches it, through
		/// reflection.
		/// </summary>
		private XsbPackageException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
	}

  [Serializable]
  public sealed class XsbPackagePersonDuplicateException : XsbException
  {
    public XsbPackagePersonDuplicateException() { }

    public XsbPackagePersonDuplicateException(string message)
      : base(message)
    { }

    public XsbPackagePersonDuplicateException(string message, Exception innerException)
      : base(message, innerException)
    { }

    private XsbPackagePersonDuplicateException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    { }
  }

  [Serializable]
  public sealed class XsbPackageWrongTitleException : XsbException
  {
    public XsbPackageWrongTitleException() { }

    public XsbPackageWrongTitleException(string message)
      : base(message)
    { }

    public XsbPackageWrongTitleException(string message, Exception innerException)
      : base(message, innerException)
    { }

    private XsbPackageWrongTitleException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    { }
  }

  [Serializable]
  public sealed class XsbParserException : XsbException
  {
    public XsbParserException() { }

    public XsbParserException(string message)
      : base(message)
    { }

    public XsbParserException(string message, Exception innerException)
      : base(message, innerException)
    { }

    private XsbParserException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    { }
  }
}
