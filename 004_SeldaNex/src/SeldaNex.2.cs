using System.Xml.Serialization;


namespace SeldaNex
{
}
