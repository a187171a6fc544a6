namespace TorriMex.Studio.Environment.LogicalNames
{
    class LogicalNameContainer
    {
        /// <summary>
        /// initializes the object
        /// </summary>
        /// <param name="name">logical name</param>
        public LogicalNameContainer(string name)
        {
            // The name is stored as given, including null, and cannot change after construction.
            this.Name = name;
        }

        /// <summary>
        /// gets/sets the name member
        /// </summary>
        public string Name { get; private set; }
    }
}
