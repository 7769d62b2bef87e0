/*
 * Bridges Unity to native iOS in-app purchase functions that are linked into the app through
 * DllImport of "__Internal". Start initializes the native manager. BuyProductClick checks
 * availability, then resets productInfo and requests info for a tab-separated product list, then
 * asks the native side to buy. ShowProductList and ProvideContent take string results: product
 * info is appended to productInfo, and a receipt is only logged.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.InteropServices;
public class IOSIAP : MonoBehaviour {

    [DllImport("__Internal")]
    private static extern void InitIAPManager();
    [DllImport("__Internal")]
    private static extern bool IsProductAvailable();
    [DllImport("__Internal")]
    private static extern void RequstProductInfo(string s);
    [DllImport("__Internal")]
    private static extern void BuyProduct(string s);

    private static IOSIAP sInstance = new IOSIAP();

    public List<string> productInfo = new List<string>();

    public static IOSIAP Instance{
        get{
            return sInstance;
        }
    }

    void ShowProductList(string s) {
        Debug.Log("获取product列表:" + s);
        productInfo.Add(s);
    }

    void ProvideContent(string s) {
        Debug.Log("获取商品回执 : " + s);
    }

    // Use this for initialization
    void Start () {
        Debug.Log("初始化ios内购信息");
        InitIAPManager();
    }

    
    public void BuyProductClick(string priductid)
    {
        if (!IsProductAvailable())
        {
            Debug.Log("无法购买此商品！请联系客服！");
        }
        else
        {
            // A fresh list replaces earlier entries, so strings appended by ShowProductList start
            // over for this request.
            productInfo = new List<string>();
            RequstProductInfo("com.zalvirio.xfaman.product001\tcom.zalvirio.xfaman.product002\tcom.zalvirio.xfaman.product003\tcom.zalvirio.xfaman.product004");
        }
        // This runs whether or not the availability check passed.
        BuyProduct(priductid);
    }
}
