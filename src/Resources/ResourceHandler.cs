/*
 * Reads files embedded in the executing assembly by manifest resource name: XML text as strings,
 * images as Bitmap or Icon, and template files as raw streams. Every getter looks up its resource
 * again on each access, so each call returns a new object that the caller owns. Text and images
 * are copied out before the resource stream is disposed, while the template getters hand back the
 * open stream itself.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Pelnero.Dematerializare.Resources
{
    public class ResourceHandler
    {
        #region File content

        /// <summary>
        /// The name must match the manifest name exactly, including its namespace and folder
        /// prefix; an unknown name makes GetManifestResourceStream return null, and the
        /// StreamReader constructor then throws.
        /// </summary>
        internal static String EmptyDocuments
        {
            get
            {
                Assembly execAssembly = Assembly.GetExecutingAssembly();
                String content;
                using (StreamReader reader = new StreamReader(execAssembly.GetManifestResourceStream("Pelnero.Dematerializare.Resources.EmptyDocuments.xml")))
                {
                    content = reader.ReadToEnd();
                }

                return content;
            }
        }

        /// <summary>
        /// Reads the whole resource as text on every access; StreamReader detects the encoding from
        /// a byte order mark and otherwise uses UTF-8.
        /// </summary>
        internal static String EmptyTemplates
        {
            get
            {
                Assembly execAssembly = Assembly.GetExecutingAssembly();
                String content;
                using (StreamReader reader = new StreamReader(execAssembly.GetManifestResourceStream("Pelnero.Dematerializare.Resources.EmptyTemplates.xml")))
                {
                    content = reader.ReadToEnd();
                }

                return content;
            }
        }

        /// <summary>
        /// Returns the resource's XML text unchanged; PublicKey0, PublicKey1 and PublicKey2 differ
        /// only in the resource name they read.
        /// </summary>
        internal static String PublicKey0
        {
            get
            {
                Assembly execAssembly = Assembly.GetExecutingAssembly();
                String content;
                using (StreamReader reader = new StreamReader(execAssembly.GetManifestResourceStream("Pelnero.Dematerializare.Resources.PublicKey0.xml")))
                {
                    content = reader.ReadToEnd();
                }
                return content;
            }
        }

        internal static String PublicKey1
        {
            get
            {
                Assembly execAssembly = Assembly.GetExecutingAssembly();
                String content;
                using (StreamReader reader = new StreamReader(execAssembly.GetManifestResourceStream("Pelnero.Dematerializare.Resources.PublicKey1.xml")))
                {
                    content = reader.ReadToEnd();
                }

                return content;
            }
        }

        internal static String PublicKey2
        {
            get
            {
                Assembly execAssembly = Assembly.GetExecutingAssembly();
                String content;
                using (StreamReader reader = new StreamReader(execAssembly.GetManifestResourceStream("Pelnero.Dematerializare.Resources.PublicKey2.xml")))
                {
                    content = reader.ReadToEnd();
                }

                return content;
            }
        }

        #endregion

        #region File images

        /// <summary>
        /// An image reads from its stream for as long as it lives, so the Bitmap is built from a
        /// copy of the resource in memory; the getters dispose the resource stream as soon as they
        /// return.
        /// </summary>
        private static Bitmap ReadBitmap(Stream imageStream)
        {
            MemoryStream copy = new MemoryStream();
            imageStream.CopyTo(copy);
            // The cast holds for the PNG and JPEG resources read here, because FromStream returns
            // a Bitmap for raster formats.
            return (Bitmap)Bitmap.FromStream(copy);
        }

        /// <summary>
        /// Each read decodes a new Bitmap over its own memory copy, which the caller is left to
        /// dispose.
        /// </summary>
        internal static Bitmap Dreptunghiuri
        {
            get
            {
                Assembly execAssembly = Assembly.GetExecutingAssembly();
                Bitmap bitmap;
                using (Stream imageStream = execAssembly.GetManifestResourceStream("Pelnero.Dematerializare.Resources.prisavik - dreptunghiuri.png"))
                {
                    bitmap = ReadBitmap(imageStream);
                }

                return bitmap;
            }
        }

        /// <summary>
        /// Same pattern as Dreptunghiuri; only the resource name differs.
        /// </summary>
        internal static Bitmap Sigla
        {
            get
            {
                Assembly execAssembly = Assembly.GetExecutingAssembly();
                Bitmap bitmap;
                using (Stream imageStream = execAssembly.GetManifestResourceStream("Pelnero.Dematerializare.Resources.prisavik - sigla.png"))
                {
                    bitmap = ReadBitmap(imageStream);
                }
                return bitmap;
            }
        }

        /// <summary>
        /// This resource is a JPEG rather than a PNG, and it goes through the same ReadBitmap copy.
        /// </summary>
        internal static Bitmap SiglaPRISAVIKPrint
        {
            get
            {
                Assembly execAssembly = Assembly.GetExecutingAssembly();
                Bitmap bitmap;
                using (Stream imageStream = execAssembly.GetManifestResourceStream("Pelnero.Dematerializare.Resources.sigla_prisavik_print.jpg"))
                {
                    bitmap = ReadBitmap(imageStream);
                }
                return bitmap;
            }
        }

        internal static Bitmap SiglaSmartOP
        {
            get
            {
                Assembly execAssembly = Assembly.GetExecutingAssembly();
                Bitmap bitmap;
                using (Stream imageStream = execAssembly.GetManifestResourceStream("Pelnero.Dematerializare.Resources.prisavik - SmartOP.png"))
                {
                    bitmap = ReadBitmap(imageStream);
                }
                return bitmap;
            }
        }

        /// <summary>
        /// Every access decodes the image again, so a form that reads it several times gets
        /// separate bitmaps.
        /// </summary>
        internal static Bitmap BackgroundFormMenu
        {
            get
            {
                Assembly execAssembly = Assembly.GetExecutingAssembly();
                Bitmap bitmap;
                using (Stream imageStream = execAssembly.GetManifestResourceStream("Pelnero.Dematerializare.Resources.FormMenu.png"))
                {
                    bitmap = ReadBitmap(imageStream);
                }
                return bitmap;
            }
        }

        /// <summary>
        /// Public, unlike the other getters. The Icon constructor reads the icon data while the
        /// stream is still open, which is why the stream can be disposed on return without a memory
        /// copy.
        /// </summary>
        public static Icon MainIcon
        {
            get
            {
                Assembly execAssembly = Assembly.GetExecutingAssembly();
                Icon icon;
                using (Stream imageStream = execAssembly.GetManifestResourceStream("Pelnero.Dematerializare.Resources.MainIcon.ico"))
                {
                    icon = new Icon(imageStream);
                }
                return icon;
            }
        }

        /// <summary>
        /// Same pattern as MainIcon, reading a different icon resource.
        /// </summary>
        internal static Icon InfoIcon
        {
            get
            {
                Assembly execAssembly = Assembly.GetExecutingAssembly();
                Icon icon;
                using (Stream imageStream = execAssembly.GetManifestResourceStream("Pelnero.Dematerializare.Resources.Info.ico"))
                {
                    icon = new Icon(imageStream);
                }
                return icon;
            }
        }

        internal static Icon InfoIconGray
        {
            get
            {
                Assembly execAssembly = Assembly.GetExecutingAssembly();
                Icon icon;
                using (Stream imageStream = execAssembly.GetManifestResourceStream("Pelnero.Dematerializare.Resources.Info2.ico"))
                {
                    icon = new Icon(imageStream);
                }
                return icon;
            }
        }

        #endregion

        #region Templates

        /// <summary>
        /// These names carry the Templates prefix rather than Resources. The getter returns the
        /// open resource stream rather than a copy, so the caller must dispose it; a name that does
        /// not match yields null rather than an exception.
        /// </summary>
        internal static Stream TemplateDispozitiePlataExterna
        {
            get
            {
                Assembly execAssembly = Assembly.GetExecutingAssembly();
                return execAssembly.GetManifestResourceStream("Pelnero.Dematerializare.Templates.TemplateDispozitiePlataExterna.demat");
            }
        }

        /// <summary>
        /// Same contract as TemplateDispozitiePlataExterna: a fresh open stream on every access,
        /// which the caller disposes.
        /// </summary>
        internal static Stream TemplateOrdinPlata
        {
            get
            {
                Assembly execAssembly = Assembly.GetExecutingAssembly();
                return execAssembly.GetManifestResourceStream("Pelnero.Dematerializare.Templates.TemplateOrdinPlata.demat");
            }
        }

        /// <summary>
        /// Same contract as the other template getters, reading a different template resource.
        /// </summary>
        internal static Stream TemplateOrdinPlataTrezorerie
        {
            get
            {
                Assembly execAssembly = Assembly.GetExecutingAssembly();
                return execAssembly.GetManifestResourceStream("Pelnero.Dematerializare.Templates.TemplateOrdinPlataTrezorerie.demat");
            }
        }

        #endregion
    }
}
