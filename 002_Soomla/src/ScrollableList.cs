using UnityEngine;

public class ScrollableList : MonoBehaviour
{

    public GameObject itemPrefab;
    public int itemCount = 10;
    public int columnCount = 1;

    // Use this for initialization
    void Start()
    {
        RectTransform rowRectTransform = itemPrefab.GetComponent<RectTransform>();
        RectTransform containerRectTransform = gameObject.GetComponent<RectTransform>();

        //calculate the width and height of each child item.
        float width = containerRectTransform.rect.width/ columnCount;
        // Items keep the prefab's aspect ratio. For example, a 100x50 prefab in a 300-wide
        // container with 3 columns gives items 100 wide and 50 high.
        var ratio = width / rowRectTransform.rect.width;
        var height = rowRectTransform.rect.height * ratio;
        // Rounds up, so 10 items in 3 columns make 4 rows. columnCount must be at least 1 or the
        // integer division throws.
        int rowCount = itemCount / columnCount;
        if (itemCount % columnCount > 0)
        {
            rowCount++;
        }

        //adjust the height of the container so that it will just barely fit all its children
        float scrollHeight = height * rowCount;
        containerRectTransform.offsetMin = new Vector2(containerRectTransform.offsetMin.x, -scrollHeight / 2);
        containerRectTransform.offsetMax = new Vector2(containerRectTransform.offsetMax.x,  scrollHeight / 2);

        // j is bumped before the first item, so rows count from 1 and y below is an item's bottom
        // edge. Row 1 spans from one item height below the top up to the top.
        int j = 0;
        for (int i = 0; i < itemCount; i++)
        {
            //this is used instead of a double for loop because itemCount may not fit perfectly into the rows/columns
            if (i % columnCount == 0)
            {
                j++;
            }

            //create a new item, name it, and set the parent
            GameObject newItem = Instantiate(itemPrefab) as GameObject;
            newItem.name = gameObject.name + " item at (" + i + "," + j + ")";
            newItem.transform.parent = gameObject.transform;

            RectTransform rectTransform = newItem.GetComponent<RectTransform>();

            //move and size the new item
            float x = -containerRectTransform.rect.width / 2 + width * (i % columnCount);
            float y = containerRectTransform.rect.height / 2 - height * j;
            rectTransform.offsetMin = new Vector2(x, y);

            // offsetMax is taken from offsetMin so every item ends up exactly width by height.
            x = rectTransform.offsetMin.x + width;
            y = rectTransform.offsetMin.y + height;
            rectTransform.offsetMax = new Vector2(x, y);
        }
    }
}
