namespace dv4mini
{
    /// <summary>
    /// One station linked to a reflector, as SetDCSLinkList reads it from the status answer.
    /// </summary>
    public class refinfo
    {
        public string refname;
        public string call;
        public string port;
    }
}
