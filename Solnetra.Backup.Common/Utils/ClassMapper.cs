/*
 * Copies public property values from one object onto another by matching property names.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Solnetra.Backup.Common.Utils
{
    public class ClassMapper
    {
        public static D MapProperties<S, D>(S source, D destination)
        {
            // Properties come from the declared types S and D, not the runtime types, so members
            // that exist only on a derived class are not copied.
            Type sourceType = typeof(S);
            PropertyInfo[] destinationProperties = typeof(D).GetProperties();
            PropertyInfo[] sourceProperties = sourceType.GetProperties();

            foreach (PropertyInfo sProp in sourceProperties)
            {
                if (!sProp.CanRead)
                    continue;

                PropertyInfo dProp = destinationProperties.SingleOrDefault(x => sProp.Name == x.Name);
                if (dProp == null) continue;
                if (!dProp.CanWrite) continue;

                object value = sProp.GetValue(source);
                // The value is assigned as is, so a type mismatch throws.
                dProp.SetValue(destination, value);
            }

            return destination;
        }
    }
}
