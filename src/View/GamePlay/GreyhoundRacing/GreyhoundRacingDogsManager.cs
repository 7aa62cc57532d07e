using System.Linq;
using GameProtocol.RAD;
using UnityEngine;

namespace View.GamePlay.GreyhoundRacing
{
    /// <summary>
    /// The six dogs on the track, by dog id. While the dogs run, their rank labels follow the
    /// distance each has covered.
    /// </summary>
    public class GreyhoundRacingDogsManager : MonoBehaviour
    {
        [SerializeField]
        GreyhoundRacingDog[] dogs;

        bool ranking;

        public GreyhoundRacingDog GetDog(byte dogId)
        {
            return dogId < dogs.Length ? dogs[dogId] : null;
        }

        /// <summary>
        /// Stops the live ranking and shows each dog's place as the server gave it.
        /// </summary>
        public void ResetSetRankDog(RacingDog[] racingDogs)
        {
            ranking = false;
            foreach (RacingDog racingDog in racingDogs)
            {
                GreyhoundRacingDog dog = GetDog(racingDog.DogId);
                if (dog != null)
                    dog.SetRank(racingDog.Position);
            }
        }

        /// <summary>
        /// Ranks the dogs by covered distance every frame until they have all stopped.
        /// </summary>
        public void UpdateRankingDog()
        {
            ranking = true;
        }

        void Update()
        {
            if (!ranking)
                return;
            GreyhoundRacingDog[] order = dogs.Where(d => d != null).OrderByDescending(d => d.Distance).ToArray();
            for (int i = 0; i < order.Length; i++)
            {
                order[i].SetRank(i + 1);
            }
            ranking = order.Any(d => d.IsRunning);
        }
    }
}
