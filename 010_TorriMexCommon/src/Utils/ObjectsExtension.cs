/*
 * Deep copies an object by a BinaryFormatter round trip through memory, and checks whether an
 * object's type is marked serializable.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace TorriMex.Common.Utils
{
    public static class ObjectsExtension
    {
        public static T DeepCopy<T>(this T obj)
        {
            object retval = null;

            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(ms, obj);
                ms.Position = 0;
                retval = (T)bf.Deserialize(ms);
                ms.Close();
            }

            return (T)retval;
        }

        /// <summary>
        /// Checks only the top-level type, while DeepCopy needs every type in the graph to be
        /// serializable.
        /// </summary>
        public static bool IsClassDefineAsSerialize(object obj)
        {
            return obj.GetType().IsSerializable;
        }
    }
}
