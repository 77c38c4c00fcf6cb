/*
 * Converts objects to and from XML with XmlSerializer: objects become text and then an XElement,
 * and elements are read back into a type under a named root.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Xml.Linq;
using System.Xml.Serialization;


namespace WELTERIX.Tools.ValueTypes
{
    public static class XElementHelper
    {
        // A serializer made with a root attribute builds a new assembly each time, so one is kept
        // for each type and root name.
        static readonly ConcurrentDictionary<Tuple<Type, string>, XmlSerializer> rootSerializers = new ConcurrentDictionary<Tuple<Type, string>, XmlSerializer>();

        public static string XmlSerializeObject<T>(this T toSerialize) 
        {
            // The serializer is built from the runtime type rather than T, so a subtype writes its
            // own members, and a null object throws here.
            XmlSerializer serializer = new XmlSerializer(toSerialize.GetType());

            using (var textWriter = new StringWriter())
            {
                serializer.Serialize(textWriter, toSerialize);
                return textWriter.ToString();
            }
        }
        public static XElement ToXElement<T>(this T obj) 
        {
            try
            {
                // The object is first written out as XML text, and that text is then parsed into
                // an element.
                return XElement.Parse(XmlSerializeObject(obj));
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public static T FromXElement<T>(this XElement xElement, string rootElementName)
        {
            try
            {
                var root = new XmlRootAttribute();
                root.ElementName = rootElementName;
                root.IsNullable = true;
                // The root attribute is used only when this type and root-name pair is first
                // added; later calls reuse that cached serializer.
                var serializer = rootSerializers.GetOrAdd(Tuple.Create(typeof(T), rootElementName), k => new XmlSerializer(typeof(T), root));
                // The element's name must match the given root name, or Deserialize throws.
                return (T)serializer.Deserialize(xElement.CreateReader());
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
