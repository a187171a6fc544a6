using System;
using System.Collections.Generic;

namespace SeldaNex
{
    /// <summary>
    /// A type as the Studio sees it: one of its own (magic) storage kinds, a vector of cells, or a .NET
    /// type. isAssignableFrom tells whether a value of the right-hand type can be given to this type;
    /// its matchRank is the distance of the conversion, 0 for the same type, so that overloads can be
    /// ranked.
    /// </summary>
    public abstract class MagicType
    {
        internal Boolean byRef;
        private readonly StorageAttr storageAttr;

        /// <summary>
        /// The .NET types a value of a simple storage kind converts to, best first.
        /// </summary>
        private static readonly Dictionary<StorageAttr, Type[]> dotNetTypesOfStorage = new Dictionary<StorageAttr, Type[]>
        {
            { StorageAttr.Numeric, new Type[] { typeof(double), typeof(decimal), typeof(float), typeof(long), typeof(int), typeof(short), typeof(sbyte), typeof(ulong), typeof(uint), typeof(ushort), typeof(byte) } },
            { StorageAttr.Alpha, new Type[] { typeof(string), typeof(char) } },
            { StorageAttr.Unicode, new Type[] { typeof(string), typeof(char) } },
            { StorageAttr.Memo, new Type[] { typeof(string), typeof(char) } },
            { StorageAttr.Boolean, new Type[] { typeof(bool) } },
            { StorageAttr.Date, new Type[] { typeof(DateTime) } },
            { StorageAttr.Time, new Type[] { typeof(TimeSpan), typeof(DateTime) } },
            { StorageAttr.Blob, new Type[] { typeof(byte[]), typeof(string) } }
        };

        /// <summary>
        /// C#'s implicit numeric conversions, best target first.
        /// </summary>
        private static readonly Dictionary<Type, Type[]> implicitNumeric = new Dictionary<Type, Type[]>
        {
            { typeof(sbyte), new Type[] { typeof(short), typeof(int), typeof(long), typeof(float), typeof(double), typeof(decimal) } },
            { typeof(byte), new Type[] { typeof(short), typeof(ushort), typeof(int), typeof(uint), typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(decimal) } },
            { typeof(short), new Type[] { typeof(int), typeof(long), typeof(float), typeof(double), typeof(decimal) } },
            { typeof(ushort), new Type[] { typeof(int), typeof(uint), typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(decimal) } },
            { typeof(int), new Type[] { typeof(long), typeof(float), typeof(double), typeof(decimal) } },
            { typeof(uint), new Type[] { typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(decimal) } },
            { typeof(long), new Type[] { typeof(float), typeof(double), typeof(decimal) } },
            { typeof(ulong), new Type[] { typeof(float), typeof(double), typeof(decimal) } },
            { typeof(char), new Type[] { typeof(ushort), typeof(int), typeof(uint), typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(decimal) } },
            { typeof(float), new Type[] { typeof(double) } }
        };

        protected MagicType(StorageAttr storageAttr, Boolean byRef)
        {
            this.storageAttr = storageAttr;
            this.byRef = byRef;
        }

        public StorageAttr StorageAttr
        {
            get { return storageAttr; }
        }

        /// <summary>
        /// A by-ref target takes only a by-ref value; a by-ref value may also be given by value.
        /// </summary>
        public Boolean isAssignableFrom(MagicType rhs, Boolean isExplicit, out int matchRank)
        {
            matchRank = 0;
            if (this.byRef && !rhs.byRef)
            {
                return false;
            }
            return assignableFrom(rhs, isExplicit, out matchRank);
        }

        protected abstract Boolean assignableFrom(MagicType rhs, Boolean isExplicit, out int matchRank);

        public static Char StorageTypeToChar(StorageAttr storageAttr)
        {
            return (Char)storageAttr;
        }

        /// <summary>
        /// The storage letter that a value of the .NET type gets in the Studio.
        /// </summary>
        public static Char getMagicStorage(Type type)
        {
            return StorageTypeToChar(getStorage(type));
        }

        internal static StorageAttr getStorage(Type type)
        {
            if (type.IsByRef)
            {
                type = type.GetElementType();
            }
            if (type == typeof(byte[]))
            {
                return StorageAttr.Blob;
            }
            if (type.IsArray)
            {
                return StorageAttr.BlobVector;
            }
            if (type == typeof(TimeSpan))
            {
                return StorageAttr.Time;
            }
            switch (Type.GetTypeCode(type)) // an enum gives the code of its underlying type
            {
                case TypeCode.Boolean:
                    return StorageAttr.Boolean;
                case TypeCode.Char:
                case TypeCode.String:
                    return StorageAttr.Unicode;
                case TypeCode.DateTime:
                    return StorageAttr.Date;
                case TypeCode.Object:
                case TypeCode.DBNull:
                case TypeCode.Empty:
                    return StorageAttr.BlobDotNet;
                default:
                    return StorageAttr.Numeric;
            }
        }

        /// <summary>
        /// The display picture of a value of the .NET type: digits (N when signed) for numbers, a
        /// length for text, a format for dates and times; null for other types.
        /// </summary>
        public static String getPicture(Type type)
        {
            if (type == typeof(TimeSpan))
            {
                return "HH:MM:SS";
            }
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: return "5";
                case TypeCode.Char: return "1";
                case TypeCode.String: return "100";
                case TypeCode.DateTime: return "DD/MM/YYYY";
                case TypeCode.Byte: return "3";
                case TypeCode.SByte: return "N3";
                case TypeCode.Int16: return "N5";
                case TypeCode.UInt16: return "5";
                case TypeCode.Int32: return "N10";
                case TypeCode.UInt32: return "10";
                case TypeCode.Int64: return "N19";
                case TypeCode.UInt64: return "20";
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal: return "N18.6";
                default: return null;
            }
        }

        internal static Type[] getDotNetTypes(StorageAttr storageAttr)
        {
            Type[] types;
            return dotNetTypesOfStorage.TryGetValue(storageAttr, out types) ? types : new Type[0];
        }

        /// <summary>
        /// Ranks the giving of a .NET value of type rhs to type lhs: 0 for the same type, the number of
        /// steps up the hierarchy for a base type or interface, the place in the target list for an
        /// implicit numeric widening. An explicit conversion also allows numeric narrowing, enums,
        /// down-casts and interface casts.
        /// </summary>
        internal static Boolean isTypeAssignableFrom(Type lhs, Type rhs, Boolean isExplicit, out int matchRank)
        {
            matchRank = 0;
            if (lhs == rhs)
            {
                return true;
            }
            if (lhs.IsAssignableFrom(rhs))
            {
                matchRank = typeDistance(lhs, rhs);
                return true;
            }
            Type[] targets;
            if (implicitNumeric.TryGetValue(rhs, out targets) && Array.IndexOf(targets, lhs) >= 0)
            {
                matchRank = 1 + Array.IndexOf(targets, lhs);
                return true;
            }
            if (isExplicit)
            {
                matchRank = 1;
                if (isNumeric(lhs) && isNumeric(rhs))
                {
                    return true;
                }
                if (rhs.IsAssignableFrom(lhs))
                {
                    matchRank = typeDistance(rhs, lhs);
                    return true;
                }
                return (lhs.IsInterface && !rhs.IsSealed) || (rhs.IsInterface && !lhs.IsSealed);
            }
            return false;
        }

        private static Boolean isNumeric(Type type)
        {
            return type.IsEnum || type == typeof(char) || getStorage(type) == StorageAttr.Numeric;
        }

        /// <summary>
        /// Steps from rhs up its base classes to ancestor; one more when ancestor is an interface.
        /// </summary>
        internal static int typeDistance(Type ancestor, Type rhs)
        {
            int distance = 0;
            Type t = rhs;
            while (t.BaseType != null && ancestor.IsAssignableFrom(t.BaseType))
            {
                t = t.BaseType;
                distance++;
            }
            return t == ancestor ? distance : distance + 1;
        }
    }

    /// <summary>
    /// A .NET type (storage BlobDotNet).
    /// </summary>
    public class DotNetType : MagicType
    {
        internal Type type;

        public DotNetType(Type type, Boolean byRef)
            : base(StorageAttr.BlobDotNet, byRef)
        {
            this.type = type;
        }

        /// <summary>
        /// A simple value goes to one of its storage's .NET types (ranked by their order) or to a base
        /// of the first; a vector goes to an array of its rank whose element takes its cells, or to a
        /// base of System.Array.
        /// </summary>
        protected override Boolean assignableFrom(MagicType rhs, Boolean isExplicit, out int matchRank)
        {
            matchRank = 0;
            if (rhs is DotNetType)
            {
                return isTypeAssignableFrom(type, ((DotNetType)rhs).type, isExplicit, out matchRank);
            }
            if (rhs is VectorType)
            {
                VectorType vector = (VectorType)rhs;
                if (type.IsArray)
                {
                    return type.GetArrayRank() == vector.rank && new DotNetType(type.GetElementType(), false).isAssignableFrom(vector.cellType, isExplicit, out matchRank);
                }
                matchRank = 1 + typeDistance(type, typeof(Array));
                return type.IsAssignableFrom(typeof(Array));
            }
            Type[] types = getDotNetTypes(rhs.StorageAttr);
            matchRank = Array.IndexOf(types, type);
            if (matchRank >= 0)
            {
                return true;
            }
            if (types.Length > 0 && type.IsAssignableFrom(types[0]))
            {
                matchRank = types.Length + typeDistance(type, types[0]);
                return true;
            }
            matchRank = types.Length;
            return isExplicit && type.IsEnum && rhs.StorageAttr == StorageAttr.Numeric;
        }
    }

    /// <summary>
    /// A value of one of the Studio's simple storage kinds.
    /// </summary>
    public class SimpleMagicType : MagicType
    {
        public SimpleMagicType(StorageAttr storageAttr, Boolean byRef)
            : base(storageAttr, byRef)
        {
        }

        /// <summary>
        /// Takes the same storage kind (rank 0) or another text kind (rank 1); a .NET value counts as
        /// its type's storage kind. A vector is never taken.
        /// </summary>
        protected override Boolean assignableFrom(MagicType rhs, Boolean isExplicit, out int matchRank)
        {
            matchRank = 0;
            StorageAttr rhsStorage = rhs is DotNetType ? getStorage(((DotNetType)rhs).type) : rhs.StorageAttr;
            if (rhsStorage == StorageAttr)
            {
                return true;
            }
            matchRank = 1;
            return isText(StorageAttr) && isText(rhsStorage);
        }

        private static Boolean isText(StorageAttr storageAttr)
        {
            return storageAttr == StorageAttr.Alpha || storageAttr == StorageAttr.Unicode || storageAttr == StorageAttr.Memo;
        }
    }

    /// <summary>
    /// A vector (storage BlobVector) of the given rank whose cells are of cellType.
    /// </summary>
    public class VectorType : MagicType
    {
        internal int rank;
        internal MagicType cellType;

        public VectorType(int rank, MagicType cellType, Boolean byRef)
            : base(StorageAttr.BlobVector, byRef)
        {
            this.rank = rank;
            this.cellType = cellType;
        }

        /// <summary>
        /// Takes a vector or a .NET array of the same rank whose cells this one's cells take.
        /// </summary>
        protected override Boolean assignableFrom(MagicType rhs, Boolean isExplicit, out int matchRank)
        {
            matchRank = 0;
            if (rhs is VectorType)
            {
                VectorType vector = (VectorType)rhs;
                return vector.rank == rank && cellType.isAssignableFrom(vector.cellType, isExplicit, out matchRank);
            }
            if (rhs is DotNetType && ((DotNetType)rhs).type.IsArray)
            {
                Type arrayType = ((DotNetType)rhs).type;
                return arrayType.GetArrayRank() == rank && cellType.isAssignableFrom(new DotNetType(arrayType.GetElementType(), false), isExplicit, out matchRank);
            }
            return false;
        }
    }
}
