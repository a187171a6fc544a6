using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

namespace SeldaNex
{
    /// <summary>
    /// A node of a tree. The tree's index is shared by its nodes, so a node can take itself out.
    /// </summary>
    public class Node<T>
    {
        private readonly List<Node<T>> children = new List<Node<T>>();
        private readonly Dictionary<int, Node<T>> index;

        internal Node(int key, T data, Node<T> parent, Dictionary<int, Node<T>> index)
        {
            this.Key = key;
            this.Data = data;
            this.Parent = parent;
            this.index = index;
            index.Add(key, this);
            if (parent != null)
            {
                parent.children.Add(this);
            }
        }

        public int Key { get; private set; }
        public T Data { get; private set; }
        public Node<T> Parent { get; private set; }

        public Node<T>[] Children
        {
            get { return children.ToArray(); }
        }

        public T[] GetChildrenData()
        {
            return children.ConvertAll(child => child.Data).ToArray();
        }

        /// <summary>
        /// Takes the node and its subtree out of the tree.
        /// </summary>
        internal void Remove()
        {
            foreach (Node<T> child in Children)
            {
                child.Remove();
            }
            index.Remove(Key);
            if (Parent != null)
            {
                Parent.children.Remove(this);
            }
        }
    }

    /// <summary>
    /// The namespaces and types of the loaded assemblies, each node keyed by the hash of its full name.
    /// The root is the global namespace (""). A node holds every entry of its name: a namespace has one
    /// entry per assembly that shares it; a type name held by two assemblies is ambiguous.
    /// </summary>
    public class TypesTree
    {
        private readonly Dictionary<int, Node<ObjectPropertiesCollection>> index = new Dictionary<int, Node<ObjectPropertiesCollection>>();
        private readonly Node<ObjectPropertiesCollection> root;

        public TypesTree()
        {
            root = new Node<ObjectPropertiesCollection>("".GetHashCode(), new ObjectPropertiesCollection(""), null, index);
            // The global namespace stands even with no assembly, so that it can be listed.
            root.Data.Add(new NamespaceProperties("", null));
        }

        public Node<ObjectPropertiesCollection> GetNode(int key)
        {
            Node<ObjectPropertiesCollection> node;
            index.TryGetValue(key, out node);
            return node;
        }

        /// <summary>
        /// Adds the entry to the node of its name, which is made under parentNode when missing.
        /// </summary>
        public Node<ObjectPropertiesCollection> Add(Node<ObjectPropertiesCollection> parentNode, ObjectProperties op)
        {
            Node<ObjectPropertiesCollection> node = GetNode(op.FullName.GetHashCode());
            if (node == null)
            {
                node = new Node<ObjectPropertiesCollection>(op.FullName.GetHashCode(), new ObjectPropertiesCollection(op.FullName), parentNode, index);
            }
            node.Data.Add(op);
            // Every ancestor holds an entry of the assembly too, so that no node outlives the
            // assembly of its children when another assembly is unloaded.
            for (Node<ObjectPropertiesCollection> ancestor = node.Parent; ancestor != null && ancestor != root; ancestor = ancestor.Parent)
            {
                if (!ancestor.Data.Holds(op.AssemblyProperty))
                {
                    ancestor.Data.Add(new NamespaceProperties(ancestor.Data.FullName, op.AssemblyProperty));
                    op.AssemblyProperty.addNode(ancestor);
                }
            }
            return node;
        }

        public Boolean isValid(Node<ObjectPropertiesCollection> node)
        {
            return node.Data.isValid;
        }

        /// <summary>
        /// The tree as XML: a Node element per node, with its name, full name, kind and entry count.
        /// </summary>
        public String getTypesTreeXML()
        {
            using (StringWriter sw = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(sw, new XmlWriterSettings { Indent = true }))
                {
                    writeNode(writer, root);
                }
                return sw.ToString();
            }
        }

        private static void writeNode(XmlWriter writer, Node<ObjectPropertiesCollection> node)
        {
            writer.WriteStartElement("Node");
            if (node.Data.Count > 0)
            {
                writer.WriteAttributeString("name", node.Data[0].Name);
                writer.WriteAttributeString("elementType", node.Data[0].ElementType.ToString());
            }
            writer.WriteAttributeString("fullName", node.Data.FullName);
            writer.WriteAttributeString("count", node.Data.Count.ToString());
            foreach (Node<ObjectPropertiesCollection> child in node.Children)
            {
                writeNode(writer, child);
            }
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// The entries of one full name, one per assembly that holds it.
    /// </summary>
    public class ObjectPropertiesCollection
    {
        private readonly List<ObjectProperties> list = new List<ObjectProperties>();

        public ObjectPropertiesCollection(String fullName)
        {
            this.FullName = fullName;
        }

        public String FullName { get; private set; }

        public int Count
        {
            get { return list.Count; }
        }

        public ObjectProperties this[int i]
        {
            get { return list[i]; }
        }

        /// <summary>
        /// A namespace shared by several assemblies is one valid node; two types of the same full name
        /// are not.
        /// </summary>
        public Boolean isValid
        {
            get { return list.FindAll(op => op is TypeProperties).Count <= 1; }
        }

        /// <summary>
        /// An assembly's namespace is met once per type: it is kept once.
        /// </summary>
        internal void Add(ObjectProperties op)
        {
            if (!list.Exists(o => o.AssemblyProperty == op.AssemblyProperty && o.GetType() == op.GetType()))
            {
                list.Add(op);
            }
        }

        internal Boolean Holds(AssemblyProperty assemblyProperty)
        {
            return list.Exists(op => op.AssemblyProperty == assemblyProperty);
        }

        internal void Remove(AssemblyProperty assemblyProperty)
        {
            list.RemoveAll(op => op.AssemblyProperty == assemblyProperty);
        }

        public override String ToString()
        {
            return FullName;
        }
    }

    /// <summary>
    /// An entry of the tree: a namespace or a type, of one assembly.
    /// </summary>
    public abstract class ObjectProperties
    {
        protected ObjectProperties(String fullName, AssemblyProperty assemblyProperty)
        {
            this.FullName = fullName;
            this.AssemblyProperty = assemblyProperty;
        }

        public String FullName { get; private set; }
        public AssemblyProperty AssemblyProperty { get; private set; }
        public abstract String Name { get; }
        public abstract ElementTypes ElementType { get; }
        public abstract String ParentFullName { get; }

        /// <summary>
        /// The key of the parent node is its full name.
        /// </summary>
        public String ParentKey
        {
            get { return ParentFullName; }
        }

        public abstract ElementInfo ToElementInfo();
        public abstract ElementDetailedInfo ToElementDetailedInfo();

        public override String ToString()
        {
            return FullName;
        }
    }

    public class NamespaceProperties : ObjectProperties
    {
        public NamespaceProperties(String fullName, AssemblyProperty assemblyProperty)
            : base(fullName, assemblyProperty)
        {
        }

        public override String Name
        {
            get { return FullName.Substring(FullName.LastIndexOf('.') + 1); }
        }

        public override ElementTypes ElementType
        {
            get { return ElementTypes.Namespace; }
        }

        public override String ParentFullName
        {
            get { return FullName.LastIndexOf('.') < 0 ? "" : FullName.Substring(0, FullName.LastIndexOf('.')); }
        }

        public override ElementInfo ToElementInfo()
        {
            return new ElementInfo(Name, ElementType);
        }

        public override ElementDetailedInfo ToElementDetailedInfo()
        {
            return new ElementDetailedInfo(Name, ElementType, FullName);
        }
    }

    public class TypeProperties : ObjectProperties
    {
        private readonly String name;

        public TypeProperties(String fullName, AssemblyProperty assemblyProperty, Type type, String name)
            : base(fullName, assemblyProperty)
        {
            this.Type = type;
            this.name = name;
        }

        public Type Type { get; private set; }

        public override String Name
        {
            get { return name; }
        }

        public override ElementTypes ElementType
        {
            get { return (ElementTypes)Type.MemberType; }
        }

        /// <summary>
        /// A nested type hangs under its declaring type, any other under its namespace.
        /// </summary>
        public override String ParentFullName
        {
            get { return Type.DeclaringType != null ? Type.DeclaringType.FullName : (Type.Namespace ?? ""); }
        }

        /// <summary>
        /// A plain ElementInfo, never a subclass: the reply's serializer knows no other.
        /// </summary>
        public override ElementInfo ToElementInfo()
        {
            return new ElementInfo(Type);
        }

        public override ElementDetailedInfo ToElementDetailedInfo()
        {
            return new ElementDetailedInfo(Type);
        }
    }

    /// <summary>
    /// A loaded assembly and the tree nodes that hold its entries.
    /// </summary>
    public class AssemblyProperty
    {
        private readonly List<Node<ObjectPropertiesCollection>> nodes = new List<Node<ObjectPropertiesCollection>>();

        public AssemblyProperty(Assembly assembly, AssemblyName assemblyName)
        {
            this.Assembly = assembly;
            this.AssemblyName = assemblyName;
        }

        public Assembly Assembly { get; private set; }
        public AssemblyName AssemblyName { get; private set; }

        internal void addNode(Node<ObjectPropertiesCollection> node)
        {
            if (!nodes.Contains(node))
            {
                nodes.Add(node);
            }
        }

        /// <summary>
        /// Takes this assembly's entries out of its nodes, and out of the tree each node that is left
        /// empty. The root is never removed.
        /// </summary>
        internal void removeAllNodes()
        {
            for (int i = nodes.Count - 1; i >= 0; i--)
            {
                Node<ObjectPropertiesCollection> node = nodes[i];
                node.Data.Remove(this);
                if (node.Data.Count == 0 && node.Parent != null)
                {
                    node.Remove();
                }
            }
            nodes.Clear();
        }

        public override String ToString()
        {
            return AssemblyName.FullName;
        }
    }
}
