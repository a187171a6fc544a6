/*
 * Exception that Main turns into exit code -777 when an existing alias already points to the
 * requested path.
 */
using System;

namespace CrtVDir_IIS7
{
    public class AliasExistWithSameName : Exception
    {
        public AliasExistWithSameName(string message)
            : base(message)
        {

        }
    }

}
