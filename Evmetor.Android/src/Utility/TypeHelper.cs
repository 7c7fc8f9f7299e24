/*
 * Uses reflection to list the types in an assembly that can be assigned to T, leaving out T
 * itself.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace Evmetor.Android.Utility
{
    public class TypeHelper
    {
        public static List<Type> FindAllDerivedTypes<T>()
        {
            // Scans only the assembly that defines T.
            return FindAllDerivedTypes<T>(Assembly.GetAssembly(typeof(T)));
        }

        public static List<Type> FindAllDerivedTypes<T>(Assembly assembly)
        {
            var baseType = typeof(T);
            // Abstract classes and interfaces are included too; for an interface T the result
            // holds its implementers and any interfaces derived from it.
            return assembly
                    .GetTypes()
                    .Where(t =>
                        t != baseType &&
                        baseType.IsAssignableFrom(t)
                    ).ToList();
        }
    }
}
