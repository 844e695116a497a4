using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KLoadLoginScene : MonoBehaviour 
{
    AsyncOperation m_asyncOp;
    public UISlider m_slider;

	// Use this for initialization
	void Start () 
    {
        StartCoroutine("LoadLoginScene");
	}

    IEnumerator LoadLoginScene ()
    {
        // m_asyncOp is assigned when the load starts, so Update reads its progress from then on.
        yield return m_asyncOp = Application.LoadLevelAsync("0loginScene");

        Debug.Log("Loading 0loginScene complete");
    }
	void Update () 
    {
        // Runs before the coroutine's first step can assign m_asyncOp, so the first frame may meet
        // a null operation.
        m_slider.sliderValue = m_asyncOp.progress;
    }
}
