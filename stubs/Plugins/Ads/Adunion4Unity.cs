// Stand-in for the Adunion4Unity ad SDK bridge: no ad is ever shown or completed.
public class Adunion4Unity
{
    private static Adunion4Unity instance;

    public static Adunion4Unity Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Adunion4Unity();
            }
            return instance;
        }
    }

    public void CloseBanner()
    {
    }

    public void DoScreenAd(string adId)
    {
    }

    public void DoVideoAd()
    {
    }

    public void ShowExit()
    {
    }

    public void ShowVideoRewardDlg1(int reward)
    {
    }

    public void HiddenVideoIcon()
    {
    }
}
