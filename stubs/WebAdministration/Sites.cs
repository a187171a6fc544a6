// Stand-in for the site, application, virtual directory and application pool classes of
// Microsoft.Web.Administration (IIS 7), kept in the applicationHost.config that ServerManager loaded.
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
    public class ApplicationPool : ConfigurationElement
    {
        internal ApplicationPool(XElement element)
            : base(element)
        {
        }

        public string Name
        {
            get { return (string)GetAttributeValue("name"); }
        }

        public string ManagedRuntimeVersion
        {
            get { return (string)GetAttributeValue("managedRuntimeVersion"); }
            set { SetAttributeValue("managedRuntimeVersion", value); }
        }

        public bool Enable32BitAppOnWin64
        {
            get { return "true".Equals(GetAttributeValue("enable32BitAppOnWin64")); }
            set { SetAttributeValue("enable32BitAppOnWin64", value); }
        }
    }

    public class ApplicationPoolCollection : ConfigurationElementCollectionBase<ApplicationPool>
    {
        internal ApplicationPoolCollection(XElement element)
            : base(element, "add")
        {
        }

        internal override ApplicationPool Wrap(XElement element)
        {
            return new ApplicationPool(element);
        }

        public ApplicationPool Add(string name)
        {
            return Add(new ApplicationPool(new XElement("add", new XAttribute("name", name))));
        }
    }

    public class Site : ConfigurationElement
    {
        internal Site(XElement element)
            : base(element)
        {
        }

        public string Name
        {
            get { return (string)GetAttributeValue("name"); }
        }

        public long Id
        {
            get { return long.Parse((string)GetAttributeValue("id")); }
        }

        public ApplicationCollection Applications
        {
            get { return new ApplicationCollection(Element); }
        }

        /// <summary>
        /// No web server runs here: starting and stopping are kept as the site's serverAutoStart.
        /// </summary>
        public void Start()
        {
            SetAttributeValue("serverAutoStart", true);
        }

        public void Stop()
        {
            SetAttributeValue("serverAutoStart", false);
        }
    }

    public class SiteCollection : ConfigurationElementCollectionBase<Site>
    {
        internal SiteCollection(XElement element)
            : base(element, "site")
        {
        }

        internal override Site Wrap(XElement element)
        {
            return new Site(element);
        }

        public Site this[string name]
        {
            get { return Find("name", name); }
        }
    }

    public class Application : ConfigurationElement
    {
        internal Application(XElement element)
            : base(element)
        {
        }

        public string Path
        {
            get { return (string)GetAttributeValue("path"); }
        }

        public string ApplicationPoolName
        {
            get { return (string)GetAttributeValue("applicationPool"); }
            set { SetAttributeValue("applicationPool", value); }
        }

        public VirtualDirectoryCollection VirtualDirectories
        {
            get { return new VirtualDirectoryCollection(Element); }
        }
    }

    public class ApplicationCollection : ConfigurationElementCollectionBase<Application>
    {
        internal ApplicationCollection(XElement element)
            : base(element, "application")
        {
        }

        internal override Application Wrap(XElement element)
        {
            return new Application(element);
        }

        public Application this[string path]
        {
            get { return Find("path", path); }
        }

        /// <summary>
        /// Adds the application with its root virtual directory mapped to physicalPath.
        /// </summary>
        public Application Add(string path, string physicalPath)
        {
            Application app = Add(new Application(new XElement("application", new XAttribute("path", path))));
            app.VirtualDirectories.Add("/", physicalPath);
            return app;
        }
    }

    public class VirtualDirectory : ConfigurationElement
    {
        internal VirtualDirectory(XElement element)
            : base(element)
        {
        }

        public string Path
        {
            get { return (string)GetAttributeValue("path"); }
        }

        public string PhysicalPath
        {
            get { return (string)GetAttributeValue("physicalPath"); }
            set { SetAttributeValue("physicalPath", value); }
        }
    }

    public class VirtualDirectoryCollection : ConfigurationElementCollectionBase<VirtualDirectory>
    {
        internal VirtualDirectoryCollection(XElement element)
            : base(element, "virtualDirectory")
        {
        }

        internal override VirtualDirectory Wrap(XElement element)
        {
            return new VirtualDirectory(element);
        }

        public VirtualDirectory Add(string path, string physicalPath)
        {
            return Add(new VirtualDirectory(new XElement("virtualDirectory", new XAttribute("path", path), new XAttribute("physicalPath", physicalPath))));
        }
    }
}
