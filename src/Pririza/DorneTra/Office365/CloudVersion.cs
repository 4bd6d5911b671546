namespace Pririza.DorneTra.Office365
{
    public enum CloudVersion
    {
        standard,
        gcc,
        gccHigh
    }
}
