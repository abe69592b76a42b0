namespace dv4mini
{
    /// <summary>
    /// The XRF and REF reflectors of the D-Star lists; null while a list is not in.
    /// </summary>
    public static class ReflectorIP
    {
        public static string[] getXRFnames()
        {
            string[] n = reflisten.Names("xrf.txt");
            return n.Length == 0 ? null : n;
        }

        public static string[] getREFnames()
        {
            string[] n = reflisten.Names("ref.txt");
            return n.Length == 0 ? null : n;
        }
    }
}
