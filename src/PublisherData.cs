/*
 * Holds publisher links, more-games entries and cross-promo and rate-us panel data.
 */
using System.Collections.Generic;

[System.Serializable]
public class PublisherData
{
    /* Variables */
    public string company;
    public string googlePlayURL;
    public string facebookURL;
    public string mailUsURL;
    public List<TitleData> moreGamesPanelData = new List<TitleData>();
    public CrossPromoPanelData crossPromoPanelData = new CrossPromoPanelData();
    public RateUsPanelData rateUsPanelData = new RateUsPanelData();
}
