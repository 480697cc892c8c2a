namespace valvivex.eNeschopenka.DetailPripaduDto
{
    /// <summary>
    /// Co detail případu obsahuje: jen případ, případ s podáními, nebo jen podání
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum TypDetailu
    {
        Pripad,
        PripadPodani,
        Podani
    }
}
