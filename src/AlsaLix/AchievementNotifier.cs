using System;
using System.Collections;
using UnityEngine;
using Norvitia;

namespace AlsaLix
{

    /// <summary>
    /// Class responsible for showing achievement pop ups.
    /// </summary>
    public class AchievementNotifier
    {
        private Transform achievementPopup;
        private UISprite icon;
        private UILabel achievementPopupName;
        private float timeToShow;

        /// <summary>
        /// The queue is created on the first pop-up that arrives while another is already showing.
        /// </summary>
        private Queue queue;
        private Vector3 showLocation, hideLocation;
        private Achievement current;

        /// <summary>
        /// The database argument is not kept. Setup must run before any pop-up, and it needs the
        /// menu panel to exist.
        /// </summary>
        public AchievementNotifier(AchievementDatabase d, float t)
        {
            timeToShow = t;
        }

        public void Setup()
        {
            achievementPopup = Globals.sp.menuAdminBehavior.TransformPanelAchievement;
            achievementPopupName = achievementPopup.FindChild("Achievement Name").GetComponent<UILabel>();
            icon = achievementPopup.FindChild("Icon").GetComponent<UISprite>();
        }

        public void UpdatePosition(Vector3 shown, Vector3 hidden)
        {
            showLocation = shown;
            hideLocation = hidden;
            achievementPopup.localPosition = hideLocation;
        }

        public void AddToQueue(Achievement a)
        {
            // Only one pop-up shows at a time. Any later ones wait in the queue in the order they
            // arrived.
            if (current != null)
            {
                if (queue == null) queue = new Queue(10);
                queue.Enqueue(a);
            }
            else
            {
                achievementPopup.localPosition = hideLocation;
                StartNewMessage(a); //Newly added won't move into queue because current == null already.
            }
        }

        void StartNewMessage(Achievement a)
        {
            current = a;
            Globals.sp.adminBehavior.StartCoroutine(UpdatePopups()); //start coroutine to hide it in a bit.
        }

        void CleanUpShownMessage()
        {
            current = null;
        }

        IEnumerator UpdatePopups()
        {
            achievementPopup.localPosition = hideLocation;
            achievementPopup.gameObject.SetActiveRecursively(true);

            achievementPopupName.text = current.name.ToUpper();
            icon.spriteName = current.imageName;

            icon.MakePixelPerfect();
            
            float st = 0.3f;
            Go.to(achievementPopup, st, new TweenConfig().localPosition(showLocation, false).setEaseType(EaseType.BackOut));

            yield return new WaitForSeconds(st + timeToShow); //wait for animation + delay

            st = 0.3f;
            Go.to(achievementPopup, st, new TweenConfig().localPosition(hideLocation, false).setEaseType(EaseType.CubicIn));

            yield return new WaitForSeconds(st); //wait for animation

            // current stays set while others wait, so an AddToQueue during the pause below queues.
            if (queue == null || queue.Count == 0)
                CleanUpShownMessage(); //Deactivate and clean up

            achievementPopup.gameObject.SetActiveRecursively(false);

            if (queue != null)
            {
                if (queue.Count > 0)
                {
                    yield return new WaitForSeconds(0.15f); //wait a little before bringing next one
                    StartNewMessage(queue.Dequeue() as Achievement); //Grab another from the queue and do it
                }
            }
            yield break;
        }
    }
}
