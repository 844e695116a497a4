namespace Res
{
    /// <summary>
    /// Head tabs of the store (KGuiStore.m_headBtnList): 0 gold, 1 ore and cards, then the two
    /// armories whose pages KGuiStore.InitGuiStore(ammoName) opens.
    /// </summary>
    public enum EShopTabType
    {
        eHeArmory = 2,
        eMissileArmory = 3,
    }
}
