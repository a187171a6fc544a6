/*
 * Parses an XML file into request settings, one per REQUEST element found at any depth, each
 * holding a command, a thread count and a duration.
 */
using System.Collections;
using System.Xml;

namespace NorbeNorTester
{
	internal class InputXML
	{
		private readonly ArrayList _requests;

		internal InputXML(string xmlFileName)
		{
			var doc = new XmlDocument();
			doc.Load(xmlFileName);
			var elements = doc.DocumentElement.GetElementsByTagName("REQUEST");
			_requests = new ArrayList();
			foreach (XmlElement element in elements)
			{
				// A missing child element, or a THREADS value outside 0 to 65535, makes this throw
				// and fails the whole load.
				var requestData = new RequestData
				{
					Command = element.SelectSingleNode("COMMAND").InnerText,
					ThreadsCount = ushort.Parse(element.SelectSingleNode("THREADS").InnerText),
					Duration = uint.Parse(element.SelectSingleNode("DURATION").InnerText)
				};
				_requests.Add(requestData);
			}
		}

		internal ArrayList GetRequestsList()
		{
			return _requests;
		}

		internal struct RequestData
		{
			internal string Command { get; set; }
			internal ushort ThreadsCount { get; set; }
			internal uint Duration { get; set; }
		}
	}
}
