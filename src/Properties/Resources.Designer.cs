namespace VeldaNix.Properties {
    /// <summary>
    ///   Strongly typed access to the images in Resources.resx.
    /// </summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("VeldaNix.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap icon_noti_alart {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("icon_noti_alart");
            }
        }

        internal static global::System.Drawing.Bitmap icon_error_s {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("icon_error_s");
            }
        }
    }
}
