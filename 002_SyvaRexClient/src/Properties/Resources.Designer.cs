namespace SyvaRex.Client.Properties
{
    /// <summary>
    /// Strongly typed access to the images and texts of Resources.resx, in the form the resource
    /// code generator gives. Each property reads the entry of the same name through one shared
    /// ResourceManager, using the culture set in Culture (null: the thread's UI culture).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        /// The manager of the embedded "SyvaRex.Client.Properties.Resources", created on first use.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SyvaRex.Client.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's UI culture for all lookups through this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap ajax_loader_large
        {
            get
            {
                object obj = ResourceManager.GetObject("ajax_loader_large", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ajax_loader_small
        {
            get
            {
                object obj = ResourceManager.GetObject("ajax_loader_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap application_key
        {
            get
            {
                object obj = ResourceManager.GetObject("application_key", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Arrow_Right_G_h
        {
            get
            {
                object obj = ResourceManager.GetObject("Arrow_Right_G_h", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Back_02_h
        {
            get
            {
                object obj = ResourceManager.GetObject("Back_02_h", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap bullet_blue
        {
            get
            {
                object obj = ResourceManager.GetObject("bullet_blue", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap bullet_red
        {
            get
            {
                object obj = ResourceManager.GetObject("bullet_red", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap bullet_yellow
        {
            get
            {
                object obj = ResourceManager.GetObject("bullet_yellow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap calculator
        {
            get
            {
                object obj = ResourceManager.GetObject("calculator", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap calendar
        {
            get
            {
                object obj = ResourceManager.GetObject("calendar", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap control_panel_2
        {
            get
            {
                object obj = ResourceManager.GetObject("control_panel_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Control_Panel_24
        {
            get
            {
                object obj = ResourceManager.GetObject("Control_Panel_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap cross1
        {
            get
            {
                object obj = ResourceManager.GetObject("cross1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap database_gear
        {
            get
            {
                object obj = ResourceManager.GetObject("database_gear", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap db_conn_wizard
        {
            get
            {
                object obj = ResourceManager.GetObject("db_conn_wizard", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Error_h
        {
            get
            {
                object obj = ResourceManager.GetObject("Error_h", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Looks up a localized string similar to This field is required.
        /// </summary>
        internal static string ErrorProviderDataRequired
        {
            get
            {
                return ResourceManager.GetString("ErrorProviderDataRequired", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Favorites
        {
            get
            {
                object obj = ResourceManager.GetObject("Favorites", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap File_Check
        {
            get
            {
                object obj = ResourceManager.GetObject("File_Check", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap File_Excel
        {
            get
            {
                object obj = ResourceManager.GetObject("File_Excel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap File_Excel2007
        {
            get
            {
                object obj = ResourceManager.GetObject("File_Excel2007", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap File_Html
        {
            get
            {
                object obj = ResourceManager.GetObject("File_Html", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap File_internet_explorer
        {
            get
            {
                object obj = ResourceManager.GetObject("File_internet_explorer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap File_Pdf
        {
            get
            {
                object obj = ResourceManager.GetObject("File_Pdf", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap File_rtf
        {
            get
            {
                object obj = ResourceManager.GetObject("File_rtf", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap File_Search_16
        {
            get
            {
                object obj = ResourceManager.GetObject("File_Search_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap File_Txt
        {
            get
            {
                object obj = ResourceManager.GetObject("File_Txt", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap File_xml
        {
            get
            {
                object obj = ResourceManager.GetObject("File_xml", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap folder_explore
        {
            get
            {
                object obj = ResourceManager.GetObject("folder_explore", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Forward_02_h
        {
            get
            {
                object obj = ResourceManager.GetObject("Forward_02_h", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Globe_Connected_h
        {
            get
            {
                object obj = ResourceManager.GetObject("Globe_Connected_h", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Globe_Connected_h_24
        {
            get
            {
                object obj = ResourceManager.GetObject("Globe_Connected_h_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap grey_add_16
        {
            get
            {
                object obj = ResourceManager.GetObject("grey_add_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap grey_delete_24
        {
            get
            {
                object obj = ResourceManager.GetObject("grey_delete_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap grey_edit_16
        {
            get
            {
                object obj = ResourceManager.GetObject("grey_edit_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap grey_key_16
        {
            get
            {
                object obj = ResourceManager.GetObject("grey_key_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap grey_select_16
        {
            get
            {
                object obj = ResourceManager.GetObject("grey_select_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap grey_zoom_16
        {
            get
            {
                object obj = ResourceManager.GetObject("grey_zoom_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap grey_zoom_24
        {
            get
            {
                object obj = ResourceManager.GetObject("grey_zoom_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap information
        {
            get
            {
                object obj = ResourceManager.GetObject("information", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap key
        {
            get
            {
                object obj = ResourceManager.GetObject("key", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Lock_h
        {
            get
            {
                object obj = ResourceManager.GetObject("Lock_h", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap magnifier
        {
            get
            {
                object obj = ResourceManager.GetObject("magnifier", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap matte_grey_arrow_more
        {
            get
            {
                object obj = ResourceManager.GetObject("matte_grey_arrow_more", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap matte_grey_arrow_more_less
        {
            get
            {
                object obj = ResourceManager.GetObject("matte_grey_arrow_more_less", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Media_Center
        {
            get
            {
                object obj = ResourceManager.GetObject("Media_Center", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Media_Center_24
        {
            get
            {
                object obj = ResourceManager.GetObject("Media_Center_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap My_Documents_2
        {
            get
            {
                object obj = ResourceManager.GetObject("My_Documents_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap My_Documents_24
        {
            get
            {
                object obj = ResourceManager.GetObject("My_Documents_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap notepad
        {
            get
            {
                object obj = ResourceManager.GetObject("notepad", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Code
        /// </summary>
        internal static string PropertyCode
        {
            get
            {
                return ResourceManager.GetString("PropertyCode", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Name
        /// </summary>
        internal static string PropertyName
        {
            get
            {
                return ResourceManager.GetString("PropertyName", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Star_Y
        {
            get
            {
                object obj = ResourceManager.GetObject("Star_Y", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Star_Y_empty
        {
            get
            {
                object obj = ResourceManager.GetObject("Star_Y_empty", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Star_Y_half
        {
            get
            {
                object obj = ResourceManager.GetObject("Star_Y_half", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap stop
        {
            get
            {
                object obj = ResourceManager.GetObject("stop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tag_blue
        {
            get
            {
                object obj = ResourceManager.GetObject("tag_blue", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tag_yellow
        {
            get
            {
                object obj = ResourceManager.GetObject("tag_yellow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tick
        {
            get
            {
                object obj = ResourceManager.GetObject("tick", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap user_configurator
        {
            get
            {
                object obj = ResourceManager.GetObject("user_configurator", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap white_move_down_24
        {
            get
            {
                object obj = ResourceManager.GetObject("white_move_down_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap white_move_up_24
        {
            get
            {
                object obj = ResourceManager.GetObject("white_move_up_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
