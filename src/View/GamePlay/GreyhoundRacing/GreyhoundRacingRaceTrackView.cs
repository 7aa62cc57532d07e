using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace View.GamePlay.GreyhoundRacing
{
    /// <summary>
    /// The race panel: the rolling track background, the race clock (text and slider), the
    /// start countdown, and the seated players with their chat bubbles (seat -1 is a player
    /// without a seat, shown in the chat line).
    /// </summary>
    public class GreyhoundRacingRaceTrackView : MonoBehaviour
    {
        /// <summary>
        /// How far the background rolls left each second while the dogs run.
        /// </summary>
        const float ROLL_SPEED = 100f;

        [SerializeField]
        Transform background;
        [SerializeField]
        Slider sliderTime;
        [SerializeField]
        Text txtTime;
        [SerializeField]
        Text txtCountDown;
        [SerializeField]
        Text txtChat;
        [SerializeField]
        Transform[] players;

        Vector3 backgroundStart;
        bool backgroundSaved;
        bool rolling;
        float raceLength;
        float raceTime;
        Coroutine coroutineCountDown;

        /// <summary>
        /// Shows the race clock at time seconds left and stops it.
        /// </summary>
        public void UpdateRacingTrack(long time)
        {
            raceLength = 0f;
            txtTime.text = time.ToString();
        }

        /// <summary>
        /// Runs the race clock for time seconds: the slider fills and the text counts down.
        /// </summary>
        public void SlierTimeRacing(long time)
        {
            raceLength = time;
            raceTime = 0f;
            sliderTime.value = 0f;
            txtTime.text = time.ToString();
        }

        public void RollRacingTrack()
        {
            SaveBackground();
            rolling = true;
        }

        public void ResetBackground()
        {
            SaveBackground();
            rolling = false;
            background.localPosition = backgroundStart;
        }

        void SaveBackground()
        {
            if (!backgroundSaved)
            {
                backgroundStart = background.localPosition;
                backgroundSaved = true;
            }
        }

        void Update()
        {
            if (raceLength > 0f)
            {
                raceTime = Mathf.Min(raceLength, raceTime + Time.deltaTime);
                sliderTime.value = raceTime / raceLength;
                txtTime.text = System.Math.Ceiling(raceLength - raceTime).ToString();
                if (raceTime >= raceLength)
                {
                    raceLength = 0f;
                    rolling = false;
                }
            }
            if (rolling)
            {
                background.localPosition += new Vector3(-ROLL_SPEED * Time.deltaTime, 0f, 0f);
            }
        }

        /// <summary>
        /// 3, 2, 1 before the dogs start.
        /// </summary>
        public void CoutDownStartGame()
        {
            if (coroutineCountDown != null)
                StopCoroutine(coroutineCountDown);
            coroutineCountDown = StartCoroutine(IECountDown());
        }

        IEnumerator IECountDown()
        {
            txtCountDown.gameObject.SetActive(true);
            for (int i = 3; i > 0; i--)
            {
                txtCountDown.text = i.ToString();
                yield return new WaitForSeconds(1f);
            }
            txtCountDown.text = string.Empty;
            txtCountDown.gameObject.SetActive(false);
        }

        Transform GetSeat(int seat)
        {
            return seat >= 0 && seat < players.Length ? players[seat] : null;
        }

        /// <summary>
        /// The avatar is loaded only while the race panel is shown.
        /// </summary>
        public void FillBasicPlayerInfo(int seat, string nickname, string avatar)
        {
            Transform player = GetSeat(seat);
            if (player == null)
                return;
            player.gameObject.SetActive(true);
            player.Find("txtName").GetComponent<Text>().text = nickname;
            if (gameObject.activeInHierarchy)
                StartCoroutine(ImageLoader.HTTPLoadImage(player.Find("imgAvatar").GetComponent<Image>(), avatar, null));
        }

        public void RemovePlayer(int seat)
        {
            Transform player = GetSeat(seat);
            if (player == null)
                return;
            player.Find("txtName").GetComponent<Text>().text = string.Empty;
            player.Find("imgAvatar").GetComponent<Image>().sprite = null;
            player.gameObject.SetActive(false);
        }

        public void ClearAllPlayerInfo()
        {
            for (int i = 0; i < players.Length; i++)
            {
                RemovePlayer(i);
            }
        }

        /// <summary>
        /// The message shows for three seconds over the seat, or in the chat line for seat -1.
        /// </summary>
        public void PlayerChatInRacing(int seat, string message)
        {
            Transform player = GetSeat(seat);
            Text text = player == null ? txtChat : player.Find("txtChat").GetComponent<Text>();
            StartCoroutine(IEChat(text, message));
        }

        IEnumerator IEChat(Text text, string message)
        {
            text.text = message;
            text.gameObject.SetActive(true);
            yield return new WaitForSeconds(3f);
            if (text.text == message)
            {
                text.text = string.Empty;
                text.gameObject.SetActive(false);
            }
        }
    }
}
