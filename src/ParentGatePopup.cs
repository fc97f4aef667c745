/*
 * Shows a multiplication question with four answer choices and can open a stored url. showPopup
 * draws a new question and shows the panel by scaling it to one; hidePopup scales it to zero.
 * mTotal keeps the latest product for checkResult.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ParentGatePopup : MonoBehaviour {
    public static ParentGatePopup instance;
    public UnityEngine.UI.Text mNum1;
    public UnityEngine.UI.Text mNum2;
    public UnityEngine.UI.Text mNum3;
    public UnityEngine.UI.Text mNum4;
    public UnityEngine.UI.Text mNum5;
    public UnityEngine.UI.Text mNum6;
	[HideInInspector]
    public string mUrl;

    /// <summary>
    /// total
    /// </summary>
    private int mTotal;

	void Awake(){
		// Only the first instance to wake becomes the shared one.
		if(instance == null){
			instance = this;
		}
	}

	public void showPopup(){
		initData();
		gameObject.transform.localScale = new Vector2(1,1 );
	}

	public void hidePopup(){
		gameObject.transform.localScale = new Vector2(0,0 );
	}
	
    /// <summary>
    /// 初始化
    /// </summary>
    private void initData() {
        // Integer Random.Range excludes its upper bound, so both factors are 1 to 9 and their
        // product is 1 to 81.
        int num1 = Random.Range(1, 10);
        int num2 = Random.Range(1, 10);

        int total = num1 * num2;
        mTotal = total;

        mNum1.text = num1 + "";
        mNum2.text = num2 + "";

        ArrayList list = new ArrayList();
        list.Add(Random.Range(num1, 99)); //添加一个错误数值
        list.Add(Random.Range(num1, 99)); //添加一个错误数值
        list.Add(Random.Range(num1, 99)); //添加一个错误数值
        // Index 0 to 3; inserting at 3 appends, so the right value can land in any of the four
        // slots.
        int rand = Random.Range(0, 4);
        list.Insert(rand, total); //添加一个正确数值

        mNum3.text = list[0] + "";
        mNum4.text = list[1] + "";
        mNum5.text = list[2] + "";
        mNum6.text = list[3] + "";
    }

    /// <summary>
    /// 验证
    /// </summary>
    public bool checkResult(int num) {
		return mTotal == num;
    }

    /// <summary>
    /// 打开连接
    /// </summary>
    public void openUrl() {
        Application.OpenURL(mUrl);
    }
}
