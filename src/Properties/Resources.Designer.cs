namespace Game131029.Properties
{
    using System.Resources;

    /// <summary>
    /// Strongly typed access to Resources.resx: the command sounds, each a gzip-packed wave file.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Game131029.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static byte[] burst00
        {
            get { return (byte[])ResourceManager.GetObject("burst00"); }
        }

        internal static byte[] coin06
        {
            get { return (byte[])ResourceManager.GetObject("coin06"); }
        }

        internal static byte[] cursor16
        {
            get { return (byte[])ResourceManager.GetObject("cursor16"); }
        }

        internal static byte[] power12
        {
            get { return (byte[])ResourceManager.GetObject("power12"); }
        }

        internal static byte[] power30
        {
            get { return (byte[])ResourceManager.GetObject("power30"); }
        }

        internal static byte[] swing02
        {
            get { return (byte[])ResourceManager.GetObject("swing02"); }
        }
    }
}
