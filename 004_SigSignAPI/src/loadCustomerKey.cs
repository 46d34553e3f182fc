/*
 * Internal delegate that returns a string from a customer key and an all-users flag.
 */
namespace Sig.SignAPI;

internal delegate string loadCustomerKey(string CustomerKey, bool isAllusers);
