using UnityEngine;

public class KGuiReload : KGui3DFollowTarget
{
	public UISlider m_reloadSlider;
	public GameObject m_uiReloadGO;
	public KTimer m_reloadTimer;
	public KWeapon m_curWpn = null; // 当前挂接的武器

	void Update()
	{
		// The bar hides itself once the weapon leaves reload; OnShowUIReloadProgress must be
		// called again for the next reload.
		if (m_curWpn == null 
            || m_curWpn.m_eWpnState != KWeapon.EWeaponState.eReload)
        {
			gameObject.SetActive(false); // 停止上次的换弹倒计时
			return;
		}	
		// Counts down from full: the bar drains as the reload timer's rate rises toward 1.
		m_reloadSlider.sliderValue = 1.0f - m_reloadTimer.GetRate();
	}
	
	// 这里需要传递 投影 ui-reloadbar 的物件甲挂接到的一个 transform
	public void OnBindReloadTransform(Transform _reloadTrans)
	{
		m_followTargetTrans = _reloadTrans;
	}
	
	public void OnBindCurrentWeapon(KWeapon _wpn)
	{
		// 不管什么时候用户手动调用切换创建，都只向 Reload 绑定好 换弹计时器
		m_curWpn = _wpn;
		// Shares the weapon's own timer instance, so the bar follows the reload directly.
		m_reloadTimer = _wpn.m_reloadTimer;
		
	}

	public void OnShowUIReloadProgress()
	{
		gameObject.SetActive(true);
	}
}
