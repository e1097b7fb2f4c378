/*
 * Carries which shop to open and which tab to show first.
 */
using ArabicSupport;



using UnityEngine;

using Sfs2X.Entities;
using Sfs2X.Requests;
using SimpleJSON;

public class BCDXUIShopParams
{
    public RENNETRAShopType shopType;
    public RENNETRAShopTabType initTab;
}
