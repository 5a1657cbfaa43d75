/*
 * Gives a short-lived text item that shows a localized string and destroys itself after keepTime
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace War.UI
{
    public class FlowerEventItem : MonoBehaviour
    {
        public Text uiFlowerText;
        public int languageId;
        public float keepTime;
        private float __currentTime;
        private void Awake()
        {
            // This runs on the new copy when it is instantiated, so the countdown starts from the
            // keepTime value the prefab holds.
            __currentTime = keepTime;
        }
        public static FlowerEventItem CreateFlowerItem(FlowerEventItem itemFactory)
        {
            var flowerItem = Instantiate<FlowerEventItem>(itemFactory);
            // The text is looked up by the item's own languageId, which comes from the prefab.
            flowerItem.uiFlowerText.text = GameRoot.instance.languageController.GetStringById(flowerItem.languageId);
            return flowerItem;
        }

        private void Update()
        {
            __currentTime -= Time.deltaTime;
            // A keepTime of zero or less destroys the item on its first Update.
            if (__currentTime <= 0)
                Destroy(gameObject);
        }
    }
}
