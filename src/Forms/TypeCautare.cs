namespace Pelnero.Dematerializare.Forms
{
    /// <summary>
    /// Tipul documentelor afisate in FormCautare.
    /// </summary>
    public enum TypeCautare
    {
        Toate,
        OP,
        OPT,
        DPE
    }
}
