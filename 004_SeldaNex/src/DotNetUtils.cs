using System;
using System.Collections.Generic;
using System.Reflection;

namespace SeldaNex
{
    internal static class DotNetUtils
    {
        /// <summary>
        /// A hash of a name that is the same in every process and runtime, unlike String.GetHashCode,
        /// so that the Studio can keep it.
        /// </summary>
        internal static int GetHashCode(String name)
        {
            int hash = 0;
            foreach (char c in name)
            {
                hash = unchecked(31 * hash + c);
            }
            return hash;
        }

        /// <summary>
        /// Hashes a member by its declaring type and its signature, so overloads hash apart.
        /// </summary>
        internal static int GetHashCode(MemberInfo member)
        {
            return GetHashCode(member.DeclaringType.FullName + "." + member.ToString());
        }

        internal static Boolean IsParams(ParameterInfo param)
        {
            return param.IsDefined(typeof(ParamArrayAttribute), false);
        }

        /// <summary>
        /// The type, its base classes and, when asked, its interfaces.
        /// </summary>
        internal static Type[] GetTypeAndInterfaceAncestors(Type type, bool includeInterfaces)
        {
            List<Type> list = new List<Type>();
            for (Type t = type; t != null; t = t.BaseType)
            {
                list.Add(t);
            }
            if (includeInterfaces)
            {
                list.AddRange(type.GetInterfaces());
            }
            return list.ToArray();
        }

        /// <summary>
        /// All members of the name on the type, overloads included. An interface does not show the
        /// members of the interfaces it extends, so for an interface those are searched too when asked.
        /// </summary>
        internal static MemberInfo[] GetPotentialMemeberInfos(Type type, String name, BindingFlags bindingFlags, bool includeInterfaces)
        {
            List<MemberInfo> list = new List<MemberInfo>(type.GetMember(name, bindingFlags));
            if (includeInterfaces && type.IsInterface)
            {
                foreach (Type ancestor in type.GetInterfaces())
                {
                    list.AddRange(ancestor.GetMember(name, bindingFlags));
                }
            }
            return list.ToArray();
        }
    }

    internal static class AssemblyReferencesInfo
    {
        /// <summary>
        /// True when the assembly references, directly or through its own references, an assembly
        /// whose name isGuiThreadExecution accepts. GAC assemblies are judged by name only and not
        /// followed; a reference that can't be loaded is skipped.
        /// </summary>
        internal static Boolean checkAllReferenceAssemblies(Assembly assembly, Func<String, Boolean> isGuiThreadExecution)
        {
            return checkReferences(assembly, isGuiThreadExecution, new HashSet<String>());
        }

        private static Boolean checkReferences(Assembly assembly, Func<String, Boolean> isGuiThreadExecution, HashSet<String> visited)
        {
            foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
            {
                if (!visited.Add(reference.FullName))
                {
                    continue;
                }
                if (isGuiThreadExecution(reference.FullName))
                {
                    return true;
                }
                Assembly referenced;
                try
                {
                    referenced = Assembly.Load(reference);
                }
                catch (Exception)
                {
                    continue;
                }
                if (!referenced.GlobalAssemblyCache && checkReferences(referenced, isGuiThreadExecution, visited))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
