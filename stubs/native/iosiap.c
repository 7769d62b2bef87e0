/* Stands in for the iOS in-app purchase plugin that IOSIAP.cs reaches through
 * DllImport("__Internal") (StoreKit on a real iPhone). There is no App Store here:
 * nothing is set up, no product is available, and a purchase pays nothing and calls
 * nothing back. Built to libiosiap.so beside the UnityEngine assembly. */
#include <stdio.h>

void InitIAPManager(void) {}

/* C# "extern bool" is marshalled as a 4-byte BOOL: answer with an int. */
int IsProductAvailable(void) { return 0; }

void RequstProductInfo(const char *s) { (void)s; }

void BuyProduct(const char *s)
{
    fprintf(stderr, "[iOS IAP stand-in] BuyProduct(%s): no store, nothing paid\n", s ? s : "");
}
