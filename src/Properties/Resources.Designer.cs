namespace ElraRex.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("ElraRex.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// TTL low level in volts: "0".
        /// </summary>
        internal static string TTL_LOW_0V
        {
            get { return ResourceManager.GetString("TTL_LOW_0V"); }
        }

        /// <summary>
        /// TTL high level in volts: "5".
        /// </summary>
        internal static string TTL_HIGH_5V
        {
            get { return ResourceManager.GetString("TTL_HIGH_5V"); }
        }
    }
}
