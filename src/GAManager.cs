/*
 * Singleton wrapper that sends business, design and error analytics events through GA.API. None of
 * them is sent while UserPrefs.isAmazonBuild is true. Other classes reach it through
 * SingeltonBase<GAManager>.Instance.
 */
using UnityEngine;

public class GAManager : SingeltonBase<GAManager> {

	void Start () 
    {
       
	}
	void Update () 
    {
	    
	}

    public void LogBusinessEvent(string eventName,string currency,int price)
    {

        if (UserPrefs.isAmazonBuild)
        {

        }
        else
        {
            GA.API.Business.NewEvent(eventName, currency, price);
        }

    }


    public void LogDesignEvent(string eventName)
    {
        if (UserPrefs.isAmazonBuild)
        {

        }
        else
        {
            GA.API.Design.NewEvent(eventName);
        }

    }

    public void LogErrorEvent(GA_Error.SeverityType severityType,string error)
    {
        if (UserPrefs.isAmazonBuild)
        {

        }
        else
        {
            GA.API.Error.NewEvent(severityType, error);
        }

    }

}
