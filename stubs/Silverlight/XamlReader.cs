// Part of the Silverlight stand-in: reads a component's XAML into the stand-in's controls, registers
// x:Name names for FindName and wires event attributes to the component's methods. Attributes for
// layout only (Margin, Width, alignment, ...) have no property here and are passed over.
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Xml.Linq;

namespace System.Windows
{
    static class XamlReader
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        internal static void Load(FrameworkElement component, Stream xaml)
        {
            component.NameScope = new System.Collections.Generic.Dictionary<string, object>();
            Fill(component, XElement.Load(xaml), component);
        }

        static object Create(XElement element, FrameworkElement component)
        {
            Type type = typeof(UIElement).Assembly.GetTypes().Single(t => t.Name == element.Name.LocalName && t.Namespace.StartsWith("System.Windows"));
            object created = Activator.CreateInstance(type);
            Fill(created, element, component);
            return created;
        }

        static void Fill(object target, XElement element, FrameworkElement component)
        {
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                if (attribute.Name == X + "Name")
                {
                    ((FrameworkElement)target).Name = attribute.Value;
                    component.NameScope[attribute.Value] = target;
                    continue;
                }
                EventInfo handler = target.GetType().GetEvent(attribute.Name.LocalName);
                PropertyInfo property = target.GetType().GetProperty(attribute.Name.LocalName);
                // An attribute that names no event and no writable property is passed over, and a
                // prefixed one is never set as a property. Silverlight's XAML parser raises a
                // parse error for an unknown attribute.
                if (handler != null)
                    handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, component, attribute.Value));
                else if (property != null && property.CanWrite && attribute.Name.Namespace == XNamespace.None)
                    property.SetValue(target, property.PropertyType == typeof(object) ? attribute.Value
                        : TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(attribute.Value));
            }
            foreach (XElement child in element.Elements())
            {
                object created = Create(child, component);
                if (target is Panel) ((Panel)target).Children.Add((UIElement)created);
                else if (target is ComboBox) ((ComboBox)target).Items.Add(created);
                else ((ContentControl)target).Content = created;
            }
        }
    }
}
