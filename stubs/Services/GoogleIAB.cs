// Stand-in for the Prime31 Google in-app billing plug-in (billing can't be reached here): nothing
// was bought here, so there is nothing to consume.
using UnityEngine;

namespace Prime31
{
	public static class GoogleIAB
	{
		public static void consumeProduct(string sku)
		{
			Debug.Log("[billing] nothing was bought here, nothing to consume: " + sku);
		}
	}
}
