/*
 * A concrete EntityModel with no members of its own; visitors are dispatched to their BaseModel
 * overload.
 */
using System.Xml.Serialization;

using Norrivio.Xsb.UtilsImport.Utils;

namespace Norrivio.Xsb.Model
{
	public class BaseModel : EntityModel
	{
		public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) => visitor.Visit(this, arg);
	}
}
