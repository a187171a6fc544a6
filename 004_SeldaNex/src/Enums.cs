using System;

namespace SeldaNex
{
    /// <summary>
    /// The code of a reply's Result. OK is the default of a new Result.
    /// </summary>
    public enum ResultCode
    {
        OK,
        EXCEPTION,
        LOAD_FAILED,
        ALREADY_LOADED,
        ASSEMBLY_NOT_FOUND,
        TYPE_NOT_FOUND,
        AMBIGIOUS_TYPE,
        INVALID_TYPE,
        MEMBER_NOT_FOUND,
        NO_PUBLIC_CONSTRUCTOR,
        NO_CONSTRUCTOR_FOR_ABSTRACT_CLASS,
        NO_CONSTRUCTOR_FOR_STATIC_CLASS,
        SIGNATURE_NOT_SUPPLIED,
        NO_SIGNATURE_MATCH,
        AMBIGIOUS_SIGNATURE_MATCH,
        PROVIDER_NOT_CONFIGURED,
        COMPILE_ERROR
    }

    /// <summary>
    /// Kinds of elements. The numbers equal System.Reflection.MemberTypes, so a MemberTypes value is
    /// cast to this type directly; Namespace is the one kind that reflection lacks.
    /// </summary>
    [Flags]
    public enum ElementTypes
    {
        Constructor = 1,
        Event = 2,
        Field = 4,
        Method = 8,
        Property = 16,
        TypeInfo = 32,
        Custom = 64,
        NestedType = 128,
        All = 191,
        Namespace = 256
    }

    /// <summary>
    /// Storage kinds of the Studio's own (magic) types. Each value is the storage letter of the kind.
    /// </summary>
    public enum StorageAttr
    {
        Alpha = 'A',
        Numeric = 'N',
        Date = 'D',
        Time = 'T',
        Boolean = 'B',
        Memo = 'M',
        Blob = 'O',
        BlobVector = 'V',
        BlobDotNet = 'E',
        Unicode = 'U'
    }

    /// <summary>
    /// Carries the Result that a failed service call replies with.
    /// </summary>
    public class DotNetException : Exception
    {
        private readonly Result result;

        public DotNetException(Result result)
            : base(result.description ?? result.code.ToString())
        {
            this.result = result;
        }

        public Result Result
        {
            get { return result; }
        }
    }
}
