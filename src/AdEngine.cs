/*
 * Keeps ad settings that the save methods overwrite and offers banner, interstitial and reward
 * entry points, with AdEngine.sInstance pointing at the component once Unity has called its Start.
 * Reward results reach listeners through the static onCompleteReward delegate, which
 * onRewardAdCallback invokes.
 */
using UnityEngine;
public class AdEngine : MonoBehaviour, Engine
{
    public delegate void Action();
    /// <summary>
    /// Starts as an empty handler, so invoking it before anyone assigns a listener does nothing.
    /// </summary>
    public static System.Action<bool> onCompleteReward = (bool a) =>
    {
    };
	#region Fields

	/// <summary>
	/// Null until Start runs; each instance overwrites it, so the last one started wins.
	/// </summary>
	public static AdEngine sInstance;

	private float interAdSample = 0.01f;
	private int admobWeight = 1;
	private int amazonWeight = 1;
	private int vungleWeight = 1;
	#endregion Fields

	#region Unity lifecycle

	void Start ()
	{
		sInstance = this;
	}

	void OnEnable ()
	{
	}
	#endregion Unity lifecycle

	#region Public methods
	public void ShowBanner ()
	{
	}

	public void HideBanner ()
	{
	}

	public void ShowRewardAd ()
	{
		int totalWeight = this.admobWeight;
		// The integer overload excludes its upper bound, so with a weight of 1 the value is always
		// 0.
		int value = UnityEngine.Random.Range (0, totalWeight);

	}

	public void RequestInterstitial ()
	{
	}

	public void ShowInterstitial ()
	{

		float sample = UnityEngine.Random.Range (0.0f, 1.0f);
		// With the default 0.01, about 1% of calls return here before the weighted draw.
		if (sample < this.interAdSample) {
			return;
		}
		int totalWeight = this.admobWeight;
		int value = UnityEngine.Random.Range (0, totalWeight);
	}

    public void saveInterAdSample (float sample)
    {
        this.interAdSample = sample;
    }

    public void saveAdmobWeight(int weight){
        this.admobWeight = weight;
    }

    public void saveAmazonWeight(int weight){
        this.amazonWeight = weight;
    }

    public void saveVungleWeight(int weight){
        this.vungleWeight = weight;
    }

    public  void onRewardAdCallback(bool complete){
		onCompleteReward (complete);
    }
	#endregion Public methods

	public string getTag() {
		return "AdEngine";
	}
}
