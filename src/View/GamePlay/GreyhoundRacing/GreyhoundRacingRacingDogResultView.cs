using System.Linq;
using GameProtocol.RAD;
using UnityEngine;
using UnityEngine.UI;

namespace View.GamePlay.GreyhoundRacing
{
    /// <summary>
    /// The result panel: the first three dogs of the race with their podium pictures. The dog
    /// that covered most ground by its last segment wins; dogs without segments keep the order
    /// the server sent. The pictures come from the screen's atlas.
    /// </summary>
    public class GreyhoundRacingRacingDogResultView : MonoBehaviour
    {
        [SerializeField]
        Image[] imgTopDogs;
        [SerializeField]
        Text[] txtTopDogs;

        public void ShowResult(RacingDog[] dogs)
        {
            AtlasGreyhoundRacing atlas = GetComponentInParent<AtlasGreyhoundRacing>();
            RacingDog[] order = dogs.OrderByDescending(d => d.Segments != null && d.Segments.Length > 0 ? d.Segments[d.Segments.Length - 1].Position : 0).ToArray();
            for (int i = 0; i < imgTopDogs.Length; i++)
            {
                bool shown = i < order.Length;
                imgTopDogs[i].gameObject.SetActive(shown);
                if (shown)
                    atlas.GetSprTopDog(imgTopDogs[i], order[i].DogId);
                if (i < txtTopDogs.Length)
                    txtTopDogs[i].text = shown ? (order[i].DogId + 1).ToString() : string.Empty;
            }
        }
    }
}
