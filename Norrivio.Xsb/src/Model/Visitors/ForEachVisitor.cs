/*
 * Walks an entity graph depth-first, calling the supplied callback on each entity and then
 * descending into any public instance property that holds an entity or a sequence of entities; the
 * visit itself produces no result.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Norrivio.Xsb.Model.Visitors
{
    public class ForEachVisitor<TArg, TResult> : BaseVisitor<TArg, TResult>
    {
        private readonly Action<EntityModel, TArg> _callback;

        public ForEachVisitor(Action<EntityModel, TArg> innerOp)
        {
            _callback = innerOp;
        }

        public override TResult Visit(Справка item, TArg arg)
        {
            return base.Visit(item, arg);
        }

        protected override TResult VisitInternal(EntityModel item, TArg arg)
        {
            // The callback runs before the children are visited, so parents are seen before what
            // they contain.
            _callback.Invoke(item, arg);
            VisitProperties(item, arg);
            // Nothing is aggregated, so callers get the default value of TResult.
            return default!;
        }

        internal virtual void VisitProperties(EntityModel item, TArg arg)
        {
            var props = item.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty);

            foreach (var prop in props)
            {
                var value = prop.GetValue(item);

                // Null property values match neither pattern and are skipped.
                if (value is EntityModel model)
                {
                    model.Accept(this, arg);
                }
                else if (value is IEnumerable<EntityModel> rows)
                {
                    foreach (var row in rows)
                    {
                        row.Accept(this, arg);
                    }
                }
            }
        }
    }
}
