/*
 * Plays the ending after the last quest is crossed out in the log. It disables every found 2D
 * collider, closes any active camera zoom, swaps the music for the finish and final tracks, fades
 * the fader in, plays ahojSource and then reveals the end content. RestartGame fades the fader in
 * again and reloads the Game scene.
 */
using System.Collections;
using DG.Tweening;
using Scripts.Cameras;
using Scripts.Quests;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Scripts.UI
{
    public class FinishController : MonoBehaviour
    {
        public CameraManager cameraManager;
        public QuestLogManager questLogManager;
        public CanvasGroup fader;
        public GameObject content;
        public AudioSource ahojSource;
        public AudioSource musicSource;
        public AudioSource finalMusicSource;
        public AudioSource finishSource;
        
        private float fadeDuration = 3;

        private void Awake()
        {
            // The end content stays hidden until the ending sequence reveals it.
            content.gameObject.SetActive(false);
            questLogManager.QuestCrossOut += QuestLogManagerOnQuestCrossOut;
        }

        private void OnDestroy() => questLogManager.QuestCrossOut -= QuestLogManagerOnQuestCrossOut;

        private void QuestLogManagerOnQuestCrossOut(QuestAsset questAsset)
        {
            // Triggered by cross-outs rather than completion, so the ending waits for the log
            // animation; every earlier cross-out returns here.
            if (!questLogManager.AllQuestsCompleted)
                return;
            
            StartCoroutine(FinishCoroutine());
        }

        private IEnumerator FinishCoroutine()
        {
            // Turning off the 2D colliders stops further interaction with world objects during the
            // ending.
            foreach (var cl in FindObjectsOfType<Collider2D>())
                cl.enabled = false;

            if (cameraManager.ActiveCameraZoomAsset != null)
                cameraManager.ActiveCameraZoomAsset.OnActivated(false);
            
            fader.blocksRaycasts = true;
            
            
            musicSource.loop = false;
            musicSource.DOFade(0, 1);
            finishSource.Play();

            // Timeline from the start: finish sound at 0 s, final music at 0.5 s, fader starts at
            // 8 s and is opaque at 11 s, ahojSource at 10 s, content shown and fade back at 16 s.
            yield return new WaitForSeconds(0.5f);
            
            finalMusicSource.Play();
            
            yield return new WaitForSeconds(7.5f);

            fader.DOFade(1, fadeDuration);
            
            yield return new WaitForSeconds(2f);
            
            ahojSource.Play();
            
            yield return new WaitForSeconds(6f);
            
            content.gameObject.SetActive(true);
            
            fader.blocksRaycasts = false;
            fader.DOFade(0, fadeDuration);
        }

        public void RestartGame() => StartCoroutine(RestartGameCoroutine());

        private IEnumerator RestartGameCoroutine()
        {
            fader.blocksRaycasts = true;
            fader.DOFade(1, fadeDuration);

            // Waits the full fade so the scene loads only once the fader is opaque.
            yield return new WaitForSeconds(fadeDuration);
            
            SceneManager.LoadScene("Game");
        }
    }
}
