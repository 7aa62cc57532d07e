using System.Collections;
using GameProtocol.RAD;
using UnityEngine;
using UnityEngine.UI;

namespace View.GamePlay.GreyhoundRacing
{
    /// <summary>
    /// One dog on the track. Its run is the server's segments: at Segment.Time (seconds from the
    /// start) the dog has covered Segment.Position (track units, one unit a pixel to the right of
    /// the start line). RunDog moves it between the segments as race time passes.
    /// </summary>
    public class GreyhoundRacingDog : MonoBehaviour
    {
        [SerializeField]
        Text txtRank;

        Segment[] segments = new Segment[0];
        float startX;
        float raceTime;
        bool placed;

        /// <summary>
        /// Covered distance now, which ranks the dogs during the race.
        /// </summary>
        public float Distance { get; private set; }

        public bool IsRunning { get; private set; }

        /// <summary>
        /// Takes the dog's run and puts it where it stands at the current segment (the start line
        /// for segment 0); position is its place in the field now.
        /// </summary>
        public void SetPos(Segment[] segments, int position, int currentSegment)
        {
            if (!placed)
            {
                startX = transform.localPosition.x;
                placed = true;
            }
            this.segments = segments ?? new Segment[0];
            int index = System.Math.Max(0, System.Math.Min(currentSegment, this.segments.Length)) - 1;
            raceTime = index < 0 ? 0f : this.segments[index].Time;
            IsRunning = false;
            MoveTo(index < 0 ? 0f : this.segments[index].Position);
            SetRank(position);
        }

        public void SetRank(int rank)
        {
            if (txtRank)
                txtRank.text = rank > 0 ? rank.ToString() : string.Empty;
        }

        /// <summary>
        /// Runs the dog from where it stands to the end of its last segment.
        /// </summary>
        public IEnumerator RunDog()
        {
            IsRunning = true;
            float end = segments.Length > 0 ? segments[segments.Length - 1].Time : 0f;
            while (IsRunning && raceTime < end)
            {
                yield return null;
                raceTime = Mathf.Min(end, raceTime + Time.deltaTime);
                MoveTo(DistanceAt(raceTime));
            }
            if (IsRunning && segments.Length > 0)
                MoveTo(segments[segments.Length - 1].Position);
            IsRunning = false;
        }

        float DistanceAt(float time)
        {
            float fromTime = 0f, fromPos = 0f;
            foreach (Segment segment in segments)
            {
                if (time <= segment.Time)
                {
                    float span = segment.Time - fromTime;
                    return span <= 0f ? segment.Position : fromPos + (segment.Position - fromPos) * (time - fromTime) / span;
                }
                fromTime = segment.Time;
                fromPos = segment.Position;
            }
            return fromPos;
        }

        void MoveTo(float distance)
        {
            Distance = distance;
            Vector3 pos = transform.localPosition;
            transform.localPosition = new Vector3(startX + distance, pos.y, pos.z);
        }
    }
}
