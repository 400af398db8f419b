// Stand-in for the pendant framework's services, which can't be had here: skins, string
// resources from Resources/Tpu.xml, logging, number conversion and text drawing.
using System;
using System.Drawing;
using System.Globalization;
using System.Xml;

namespace DRAVEVIO.Robotics.Paint.TPU.Skin
{
    public class Skin
    {
        public Skin(XmlElement skinElement)
        {
            Name = skinElement.GetAttribute("name");
        }

        public string Name { get; private set; }
    }
}

namespace DRAVEVIO.Robotics.Paint.Resources
{
    /// <summary>
    /// The Strings of Resources/Tpu.xml, by id.
    /// </summary>
    public class Resources
    {
        private readonly XmlDocument m_Document = new XmlDocument();

        public Resources(string fileName)
        {
            m_Document.Load(fileName);
        }

        /// <summary>
        /// The string with that id, or the id itself when there is none.
        /// </summary>
        public string GetString(string id)
        {
            foreach (XmlElement element in m_Document.SelectNodes("/TPU/Strings/String"))
            {
                if (element.GetAttribute("id") == id)
                {
                    return element.InnerText;
                }
            }
            return id;
        }
    }

    public class ResourceManager
    {
        private static readonly ResourceManager s_Instance = new ResourceManager();
        private Resources m_Resources;

        public static ResourceManager Instance
        {
            get { return s_Instance; }
        }

        /// <summary>
        /// The resources for a control; every control shares the one file.
        /// </summary>
        public Resources LoadResources(System.Windows.Forms.Control control)
        {
            if (m_Resources == null)
            {
                m_Resources = new Resources(TPU.TpuControlBase.ResourceFolder + "Tpu.xml");
            }
            return m_Resources;
        }
    }
}

namespace DRAVEVIO.Robotics.Paint.Logging
{
    /// <summary>
    /// Writes to standard error.
    /// </summary>
    public static class Log
    {
        public enum Severity
        {
            Error,
        }

        public static void Exception(Exception exception)
        {
            Console.Error.WriteLine("Exception: " + exception);
        }

        public static void Msg(Severity severity, string message)
        {
            Console.Error.WriteLine(severity + ": " + message);
        }
    }
}

namespace DRAVEVIO.Robotics.Paint.Convert
{
    /// <summary>
    /// Numbers in the controller's notation: invariant culture.
    /// </summary>
    public static class Convert
    {
        public static double ToDouble(string value)
        {
            return double.Parse(value, CultureInfo.InvariantCulture);
        }

        public static string ToString(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}

namespace DRAVEVIO.Robotics.Paint.Drawing
{
    public static class Drawing
    {
        public static void DrawText(Graphics g, string text, Font font, Brush brush, Rectangle rc, StringFormat format)
        {
            g.DrawString(text, font, brush, rc, format);
        }
    }

    public static class GdiProxy
    {
        public static Brush BlackBrush
        {
            get { return Brushes.Black; }
        }
    }
}
