/*
 * Builds a web-service Read request from parsed XML. It collects column names and per-column
 * Min/Max ranges, then sets the request's Columns and Ranges members by reflection.
 */
using System;
using System.Collections.Generic;
using com.torrimex.unipaas.util;
using com.torrimex.util.Xml;

namespace com.torrimex.rte.gateway
{
	internal class WebSReadRequestSerializer : WebSRequestSerializer
	{
		List<string> columns;
		List<WebSRange> ranges;

		internal WebSReadRequestSerializer(Type classTypeParam) : base(classTypeParam)
		{
		}

		internal override bool InitInnerObjects(XmlParser parser, string foundTagName)
		{
			// Unlike Create and Delete, this stops only on a null tag; "/Ranges" is consumed and
			// parsing goes on.
			if (foundTagName == null)
				return false;

			switch (foundTagName)
			{
				case "Columns":
					parser.setCurrIndex2EndOfTag();
					InitializeColumns(parser);
					break;

				case "Ranges":
					parser.setCurrIndex2EndOfTag();
					InitializeRanges(parser);
					break;

				case "/Ranges":
					parser.setCurrIndex2EndOfTag();
					break;

				default:
					parser.setCurrIndex(parser.getXMLdata().IndexOf(">", parser.getCurrIndex()) + 1);
					break;
			}
			return true;
		}

		private void InitializeColumns(XmlParser parser)
		{
			columns = new List<string>();
			// Reads consecutive string elements; the first tag that is not "string" ends the list.
			while (parser.getNextTag().Equals("string"))
			{
				columns.Add(parser.GetCurrentElementValue());
			}
			parser.setCurrIndex2EndOfTag();
		}

		private void InitializeRanges(XmlParser parser)
		{
			ranges = new List<WebSRange>();
			string tagName;
			int currRange = -1;
			bool flag = true;

			// Each opening tag other than Min and Max starts a new range named by that tag, and
			// Min or Max fill the latest range. For example, Price then Min 5 gives one range:
			// Price, Min "5", Max null.
			while (flag)
			{
				tagName = parser.getNextTag();

				switch (tagName)
				{
					case "/Ranges":
						flag = false;
						break;

					case "Min":
						// A Min or Max before any column tag would index ranges[-1] and throw.
						ranges[currRange].Min = parser.GetCurrentElementValue();
						break;

					case "Max":
						ranges[currRange].Max = parser.GetCurrentElementValue();
						break;

					default:
						if (!tagName.StartsWith("/"))
						{
							ranges.Add(new WebSRange());
							currRange++;
							ranges[currRange].ColumnName = tagName;
						}
						parser.setCurrIndex2EndOfTag();
						break;
				}
			}
			parser.setCurrIndex2EndOfTag();
		}

		internal override object CreateRequestObject()
		{
			var requestObject = base.CreateRequestObject();

			// Columns must have been set by a Columns tag before this, or columns is null.
			SetRequestObjectMember(requestObject, requestObject.GetType(), "Columns", columns.ToArray(), false);

			CreateRequestRangeObject(requestObject);

			return requestObject;
		}

		private void CreateRequestRangeObject(object requestObject)
		{
			// Ranges are optional; without a Ranges tag the request's Ranges member is left
			// untouched.
			if (ranges != null)
			{
				Type typeRequestRange = ReflectionServices.GetType(ReflectionServices.GetMemeberInfo(requestObject.GetType(), "Ranges"));
				object requestRangeObject = ReflectionServices.CreateInstance(typeRequestRange);

				foreach (WebSRange range in ranges)
				{
					range.Initialize(requestRangeObject);
				}
				SetRequestObjectMember(requestObject, requestObject.GetType(), "Ranges", requestRangeObject, false);
			}
		}

		private class WebSRange
		{
			internal string ColumnName { get; set; }

			internal string Min { get; set; }

			internal string Max { get; set; }

			internal void Initialize(object rangesObject)
			{
				// Looks up the member named after the column on the ranges type, and creates an
				// instance of that member's type.
				Type typeRange = ReflectionServices.GetType(ReflectionServices.GetMemeberInfo(rangesObject.GetType(), ColumnName));
				object objectRange = ReflectionServices.CreateInstance(typeRange);
				// If no instance is created, this range is skipped.
				if (objectRange != null)
				{
					// Only the bounds that were given are set; a missing Min or Max stays unset.
					if (Min != null)
					{
						SetRequestObjectMember(objectRange, typeRange, "Min", Min, true);
					}
					if (Max != null)
					{
						SetRequestObjectMember(objectRange, typeRange, "Max", Max, true);
					}
					SetRequestObjectMember(rangesObject, rangesObject.GetType(), ColumnName, objectRange, true);
				}
			}
		}
	}
}
