namespace TTIntegrationDotNet
{
    /// <summary>
    /// Hands out the interface to the integration library for a version
    /// </summary>
    public static class TTVersionIndependent
    {
        /// <summary>
        /// Only version 4 is served, and any other version gives null. Callers must check before
        /// using the result.
        /// </summary>
        public static object GetVersionSpecificInterface(int version)
        {
            if (version == 4)
            {
                return new TTIntegration_v4();
            }
            return null;
        }
    }
}
