/*
 * Pairs a StudioCommand with optional parameters, both fixed at construction and read-only
 * afterwards.
 */
using System;

namespace TorriMex.Studio.Forms
{
    public class CommandType
    {
        public StudioCommand ID { get; private set; }
        public Object Parameters { get; private set; }

        public CommandType(StudioCommand id, Object parameters = null)
        {
            ID = id;
            Parameters = parameters;
        }
    }
}
