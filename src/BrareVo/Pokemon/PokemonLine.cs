/*
 * Draws a payline at start from the children of "Points". For each pair of neighbouring points it
 * clones "Image" into "Images". The clone is sized to the distance between the points, rotated to
 * their angle and placed at the first point. Dots go on every point except the first. For example,
 * points (0,0) and (100,100) give a segment about 141.4 wide at 45 degrees.
 */
using UnityEngine;

namespace BrareVo.Pokemon
{
    public class PokemonLine : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
            GameObject goDot = transform.Find("Dot").gameObject;
            GameObject goImage = transform.Find("Image").gameObject;
            Transform tfPoints = transform.Find("Points");
            Transform tfImages = transform.Find("Images");
            Transform tfDots = transform.Find("Dots");

            // With fewer than two points there is no segment, so nothing is drawn.
            if (tfPoints.childCount < 2)
            {
                return;
            }

            for (int i = 0; i < tfPoints.childCount - 1; i++)
            {
                Vector2 pointA = tfPoints.GetChild(i).GetComponent<RectTransform>().anchoredPosition;
                Vector2 pointB = tfPoints.GetChild(i + 1).GetComponent<RectTransform>().anchoredPosition;

                Vector2 subVector = pointB - pointA;
                float angle = Mathf.Atan2(subVector.y, subVector.x) * Mathf.Rad2Deg;
                float distance = Vector2.Distance(pointA, pointB);
                GameObject goLine = Instantiate(goImage, tfImages);
                goLine.SetActive(true);
                RectTransform rectTransLine = goLine.GetComponent<RectTransform>();
                Vector2 sizeDelta = rectTransLine.sizeDelta;
                sizeDelta.x = distance;
                rectTransLine.sizeDelta = sizeDelta;
                // Rotate adds to the clone's current rotation, which is copied from the template.
                rectTransLine.Rotate(new Vector3(0.0f, 0.0f, angle));
                rectTransLine.anchoredPosition = pointA;

                // Dots go on interior points here and on the last point below; with 3 points, i =
                // 1 places dots at points 1 and 2, and point 0 gets none.
                if (i > 0)
                {
                    GameObject goDotEffect = Instantiate(goDot, tfDots);
                    goDotEffect.SetActive(true);
                    goDotEffect.GetComponent<RectTransform>().anchoredPosition = pointA;
                }

                if (i == tfPoints.childCount - 2)
                {
                    GameObject goDotEffect = Instantiate(goDot, tfDots);
                    goDotEffect.SetActive(true);
                    goDotEffect.GetComponent<RectTransform>().anchoredPosition = pointB;
                }
            }

        }

    }

}
