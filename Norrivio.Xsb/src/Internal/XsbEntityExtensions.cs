/*
 * Turns XsbOptions flags into "Печать" and "Хранение" attributes on an entity, written as "Да" or
 * "Нет". SetOptions tests each flag separately and returns the same entity so calls can be
 * chained.
 */
using Norrivio.Xsb.Internal.Model;

namespace Norrivio.Xsb.Internal
{
    internal static class XsbEntityExtensions
    {
        private static void Store(this XsbEntity entity, bool value)
        {
            // Dictionary Add fails on a key that is already present, so each of these attributes
            // can be set only once per entity.
            entity?.ElementAttributes.Add("Хранение", XsbConverter.ToString(value));
        }

        private static void Print(this XsbEntity entity, bool value)
        {
            entity?.ElementAttributes.Add("Печать", XsbConverter.ToString(value));
        }

        public static XsbEntity SetOptions(this XsbEntity entity, XsbOptions options)
        {
            // Each flag is tested with a mask, so combined options set several attributes in one
            // call.
            if ((options & XsbOptions.PrintOff) == XsbOptions.PrintOff)
                entity.Print(false);

            if ((options & XsbOptions.PrintOn) == XsbOptions.PrintOn)
                entity.Print(true);

            if ((options & XsbOptions.StoreOff) == XsbOptions.StoreOff)
                entity.Store(false);

            if ((options & XsbOptions.StoreOn) == XsbOptions.StoreOn)
                entity.Store(true);

            return entity;
        }
    }
}
