/*
 * Equality comparers for entity models that delegate to visitors. Equality is decided by having
 * one model accept an equality visitor with the other model as argument, and hash codes come from
 * a hash visitor. EntityMultiSetComparer wires one GetHashCodeVisitor into both its comparer and
 * its external hash function, so the two always agree.
 */
using System.Collections.Generic;
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Model.Visitors;

namespace Norrivio.Xsb.Utils
{
  public class EntityModelComparer<TSource> : IEqualityComparer<TSource> where TSource:EntityModel
	{
		private readonly IModelNodeVisitor<EntityModel, bool> _equalityVisitor;
		private readonly IModelNodeVisitor<object, int> _hashCodeVisitor;

		public EntityModelComparer(IModelNodeVisitor<EntityModel, bool> equalityVisitor, IModelNodeVisitor<object, int> hashCodeVisitor)
		{
			_equalityVisitor = equalityVisitor;
			_hashCodeVisitor = hashCodeVisitor;
		}

		public bool Equals(TSource x, TSource y)
		{
			// A null on either side, including both sides, counts as unequal.
			if (x == null || y == null) return false;
      
			return x.Accept(_equalityVisitor, y);
		}

		public int GetHashCode(TSource obj)
		{
			return obj.Accept(_hashCodeVisitor);
		}
	}

	public class EntityMultiSetComparer : MultiSetComparer<EntityModel>
	{
		public EntityMultiSetComparer(IModelNodeVisitor<EntityModel, bool> equalityVisitor)
			: base(null)
		{
			var hashCodeVisitor = new GetHashCodeVisitor();
			Comparer = new EntityModelComparer<EntityModel>(equalityVisitor, hashCodeVisitor);
			GetHashCodeExternalFunction = e => e.Accept(hashCodeVisitor);
		}
	}
}
