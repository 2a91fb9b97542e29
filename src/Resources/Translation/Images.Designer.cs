using System.Reflection;
using System.IO;

namespace RaltaLia.Instruments.GalroTix.Resources.Translation
{
    class Images
    {
        static string res = "\\GalroTix.ExternalRes.dll";
        internal static string Culture { get { return System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName; } }
        static string entryAssemblyName = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\";

        /// <summary>
        /// Gets the full path to the resource file.
        /// </summary>
        internal static string ResPath { get { return entryAssemblyName + Culture + res; } }

        /// <summary>
        /// Gets the main assembly resource.
        /// </summary>
        internal static System.Reflection.Assembly ResAssembly
        {
            get
            {
                System.Reflection.Assembly resAssembly;
                try
                {
                    resAssembly = System.Reflection.Assembly.LoadFrom(ResPath);
                }
                catch (FileNotFoundException fileE)
                {
                    resAssembly = System.Reflection.Assembly.LoadFrom(entryAssemblyName + "en" + "\\" + res);
                    System.Diagnostics.Trace.WriteLine("GalroTixImageRes: " + fileE.ToString());
                }
                return resAssembly;
            }
        }

        internal static System.Drawing.Bitmap Dual_Thyristor_Bridge
        {
            get
            {
                System.IO.Stream stream = ResAssembly.GetManifestResourceStream("Dual_Thyristor_Bridge.jpg");
                if (stream != null)
                {
                    return (System.Drawing.Bitmap)System.Drawing.Image.FromStream(stream);
                }
                return null;
            }
        }

        internal static System.Drawing.Bitmap Dual_Thyristor_Bridge_Facade
        {
            get
            {
                System.IO.Stream stream = ResAssembly.GetManifestResourceStream("Dual_Thyristor_Bridge_Facade.jpg");
                if (stream != null)
                {
                    return (System.Drawing.Bitmap)System.Drawing.Image.FromStream(stream);
                }
                return null;
            }
        }

        internal static System.Drawing.Bitmap One_Pole_HVDC_Independent
        {
            get
            {
                System.IO.Stream stream = ResAssembly.GetManifestResourceStream("One_Pole_HVDC_Independent.jpg");
                if (stream != null)
                {
                    return (System.Drawing.Bitmap)System.Drawing.Image.FromStream(stream);
                }
                return null;
            }
        }

        internal static System.Drawing.Bitmap One_Pole_HVDC_Linked_Rectifier_Bridge_1
        {
            get
            {
                System.IO.Stream stream = ResAssembly.GetManifestResourceStream("One_Pole_HVDC_Linked_Rectifier_Bridge_1.jpg");
                if (stream != null)
                {
                    return (System.Drawing.Bitmap)System.Drawing.Image.FromStream(stream);
                }
                return null;
            }
        }

        internal static System.Drawing.Bitmap One_Pole_HVDC_Linked_Rectifier_Bridge_2
        {
            get
            {
                System.IO.Stream stream = ResAssembly.GetManifestResourceStream("One_Pole_HVDC_Linked_Rectifier_Bridge_2.jpg");
                if (stream != null)
                {
                    return (System.Drawing.Bitmap)System.Drawing.Image.FromStream(stream);
                }
                return null;
            }
        }

        internal static System.Drawing.Bitmap One_Pole_HVDC_Facade
        {
            get
            {
                System.IO.Stream stream = ResAssembly.GetManifestResourceStream("One_Pole_HVDC_Facade.jpg");
                if (stream != null)
                {
                    return (System.Drawing.Bitmap)System.Drawing.Image.FromStream(stream);
                }
                return null;
            }
        }

        internal static System.Drawing.Bitmap One_Pole_HVDC_Schematic
        {
            get
            {
                System.IO.Stream stream = ResAssembly.GetManifestResourceStream("One_Pole_HVDC_Schematic.jpg");
                if (stream != null)
                {
                    return (System.Drawing.Bitmap)System.Drawing.Image.FromStream(stream);
                }
                return null;
            }
        }

        internal static System.Drawing.Bitmap One_Pole_HVDC_Scada_Facade
        {
            get
            {
                System.IO.Stream stream = ResAssembly.GetManifestResourceStream("One_Pole_HVDC_Scada_Facade.jpg");
                if (stream != null)
                {
                    return (System.Drawing.Bitmap)System.Drawing.Image.FromStream(stream);
                }
                return null;
            }
        }

        internal static System.Drawing.Bitmap One_Pole_HVDC_Scada
        {
            get
            {
                System.IO.Stream stream = ResAssembly.GetManifestResourceStream("One_Pole_HVDC_Scada.jpg");
                if (stream != null)
                {
                    return (System.Drawing.Bitmap)System.Drawing.Image.FromStream(stream);
                }
                return null;
            }
        }

        internal static System.Drawing.Bitmap Twelve_Pulse_Converter
        {
            get
            {
                System.IO.Stream stream = ResAssembly.GetManifestResourceStream("Twelve_Pulse_Converter.jpg");
                if (stream != null)
                {
                    return (System.Drawing.Bitmap)System.Drawing.Image.FromStream(stream);
                }
                return null;
            }
        }

        internal static System.Drawing.Bitmap Twelve_Pulse_Converter_Facade
        {
            get
            {
                System.IO.Stream stream = ResAssembly.GetManifestResourceStream("Twelve_Pulse_Converter_Facade.jpg");
                if (stream != null)
                {
                    return (System.Drawing.Bitmap)System.Drawing.Image.FromStream(stream);
                }
                return null;
            }
        }
    }
}
