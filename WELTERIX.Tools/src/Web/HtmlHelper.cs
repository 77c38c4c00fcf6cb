/*
 * Exposes a control's HTML class and style attributes as editable collections. Extension methods
 * wrap a control in CssClass or CssStyle. Each Add or Remove reads the current attribute string,
 * parses it into a set or dictionary, changes it, and writes the whole string back. For a
 * WebControl, classes are read from both the class attribute and the CssClass property and written
 * to both.
 */
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System;

namespace WELTERIX.Tools.Web
{
	public static class HtmlHelper
	{
		public static CssClass GetCssClass(this IAttributeAccessor control)
		{
			WebControl webControl = control as WebControl;
			if (webControl != null)
			{
				return new CssClass(webControl);
			}

			return new CssClass(control);
		}

		public static CssStyle GetCssStyle(this IAttributeAccessor control)
		{
			return new CssStyle(control);
		}

		public class CssClass
		{
			public const string ADMIN_CSS_CLASS = "admin";

			private const string HTML_ATTRIBUTE_CLASS = "class";
			private const char HTML_ATTRIBUTE_CLASS_SEPARATOR = ' ';

			private IAttributeAccessor Control;
			private WebControl WebControl;

			internal CssClass(WebControl control)
			{
				WebControl = control;
			}

			internal CssClass(IAttributeAccessor control)
			{
				Control = control;
			}

			private string Get()
			{
				if (WebControl != null)
				{
					// string.Join treats a null element as empty. For example, a null attribute
					// with CssClass "b c" yields " b c", and GetValues drops the leading empty
					// entry.
					return string.Join(HTML_ATTRIBUTE_CLASS_SEPARATOR.ToString(), new string[] { WebControl.Attributes[HTML_ATTRIBUTE_CLASS], WebControl.CssClass });
				}
				else
				{
					return Control.GetAttribute(HTML_ATTRIBUTE_CLASS);
				}
			}

			public void Set(string value)
			{
				if (WebControl != null)
				{
					WebControl.CssClass = value;
					// After this both sources hold the same text, so Get returns it twice joined
					// by a space; the HashSet in GetValues removes the repeats.
					WebControl.Attributes.Add(HTML_ATTRIBUTE_CLASS, value);
				}
				else
				{
					Control.SetAttribute(HTML_ATTRIBUTE_CLASS, value);
				}
			}

			public HashSet<string> GetValues()
			{
				var value = Get();
				if (string.IsNullOrWhiteSpace(value))
				{
					return new HashSet<string>();
				}

				// Splitting on single spaces with RemoveEmptyEntries ignores runs of spaces. For
				// example, "a  b a" gives {a, b}.
				return new HashSet<string>(value.Split(new char[] { HTML_ATTRIBUTE_CLASS_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries));
			}

			public void Set(HashSet<string> values)
			{
				// The written order follows the set's enumeration, not necessarily the order the
				// classes were first read.
				var value = string.Join(HTML_ATTRIBUTE_CLASS_SEPARATOR.ToString(), values);
				Set(value);
			}

			public void Add(string cssClass)
			{
				HashSet<string> vals = GetValues();

				// The attribute is rewritten only when the class is new, so adding an existing
				// class leaves the markup untouched.
				if (!vals.Contains(cssClass))
				{
					vals.Add(cssClass);
					Set(vals);
				}
			}

			public void Remove(string cssClass)
			{
				HashSet<string> vals = GetValues();

				// HashSet.Remove returns false for an absent class, so nothing is written in that
				// case.
				if (vals.Remove(cssClass))
				{
					Set(vals);
				}
			}
		}

		public class CssStyle
		{
			private const string HTML_ATTRIBUTE_STYLE = "style";
			private const char HTML_ATTRIBUTE_STYLE_SEPARATOR = ';';
			private const char HTML_ATTRIBUTE_STYLE_KEY_VALUE_SEPARATOR = ':';

			private IAttributeAccessor Control;

			public CssStyle(IAttributeAccessor control)
			{
				Control = control;
			}

			public string Get()
			{
				return Control.GetAttribute(HTML_ATTRIBUTE_STYLE);
			}

			public Dictionary<string, string> GetDictionary()
			{
				var dict = new Dictionary<string, string>();

				var value = Get();
				if (string.IsNullOrWhiteSpace(value))
				{
					return dict;
				}

				// For example, "color: red;width:10px" becomes {color: red, width: 10px}, with
				// keys and values trimmed; a repeated key keeps its last value.
				foreach (var kv in value.Split(new char[] { HTML_ATTRIBUTE_STYLE_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries))
				{
					// The limit of two pieces keeps any further colons inside the value, so
					// "background:url(a:b)" gives "url(a:b)". A part with no colon, or with an
					// empty side such as "color:", yields one piece and is skipped.
					var kvValue = kv.Split(new char[] { HTML_ATTRIBUTE_STYLE_KEY_VALUE_SEPARATOR }, 2, StringSplitOptions.RemoveEmptyEntries);
					if (kvValue.Length < 2) continue;

					if (kvValue.Length == 2)
					{
						dict[kvValue[0].Trim()] = kvValue[1].Trim();
					}
					else if (kvValue.Length > 2)
					{
						dict[kvValue[0].Trim()] = kvValue[1].Trim();
					}
				}

				return dict;
			}

			public void Set(string value)
			{
				Control.SetAttribute(HTML_ATTRIBUTE_STYLE, value);
			}

			public void Set(Dictionary<string, string> values)
			{
				var valueArr = values.Select(o => StyleToString(o.Key, o.Value));
				// Entries are joined as "key:value" with ';', with no spaces and no trailing
				// semicolon.
				var value = string.Join(HTML_ATTRIBUTE_STYLE_SEPARATOR.ToString(), valueArr);

				Set(value);
			}

			public void Add(string key, string value)
			{
				var vals = GetDictionary();

				// Lookup is case-sensitive and uses the trimmed keys from GetDictionary, so the
				// key must match exactly to replace an entry.
				if (vals.ContainsKey(key))
				{
					vals[key] = value;
				}
				else
				{
					vals.Add(key, value);
				}

				Set(vals);
			}

			public void Remove(string key)
			{
				var vals = GetDictionary();

				if (vals.ContainsKey(key))
				{
					vals.Remove(key);

					Set(vals);
				}
			}

			private string StyleToString(string key, string value)
			{
				return key + HTML_ATTRIBUTE_STYLE_KEY_VALUE_SEPARATOR + value;
			}
		}
	}
}
