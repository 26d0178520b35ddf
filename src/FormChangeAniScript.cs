/*
 * Shows a full-screen character panel with a name, description and sprite, and holds it until the
 * player presses Z. The caller uses DOChangeAniMaition, which pauses game time and starts the
 * DoAnimation coroutine. The coroutine hides MainUI, fills the panel, swings the two line objects
 * into place with tweens that run on real time, then polls for Z every frame. On Z it restores
 * time scale, hides the panel and shows MainUI again.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.Collections;
using TMPro;
using UnityEngine.UI;

public class FormChangeAniScript : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI name;
    [SerializeField] TextMeshProUGUI description;
    [SerializeField] Image CharactorImage;
    [SerializeField] GameObject UpLine;
    [SerializeField] GameObject UnderLine;
    [SerializeField] GameObject CharactorImageGameObject;
    [SerializeField] GameObject MainUI;
    private void Start()
    {
       
    }
    private void Update()
    {
        
    }

    public void DOChangeAniMaition(Sprite sprite,string nameCon,string describeCon)
    {
        // The object must be active before StartCoroutine, because Unity will not start a
        // coroutine on an inactive GameObject.
        gameObject.SetActive(true);
        // With timeScale 0, scaled waits and tweens would freeze, so everything in DoAnimation
        // runs on unscaled time.
        Time.timeScale = 0;
        StartCoroutine(DoAnimation(sprite,nameCon,describeCon));
    }
    public IEnumerator DoAnimation(Sprite sprite, string nameCon, string describeCon)
    {
        MainUI.SetActive(false);
        name.text = nameCon;
        description.text = describeCon;
        CharactorImage.sprite = sprite;
        UpLine.transform.rotation = Quaternion.identity;
        UnderLine.transform.rotation = Quaternion.identity;
        // SetUpdate(true) makes the tween use unscaled time so it plays while the game is paused.
        // Both lines are reset to identity first, so a repeated call always animates from 0 to 10
        // degrees.
        UnderLine.transform.DOLocalRotate(new Vector3(0,0,10), 0.5f).SetUpdate(true);
        yield return new WaitForSecondsRealtime(0.25f);
        UpLine.transform.DOLocalRotate(new Vector3(0, 0, 10), 0.5f).SetUpdate(true);
        yield return new WaitForSecondsRealtime(0.5f);
        // Polling starts 0.75 real seconds after the call, so a Z press from before that cannot
        // close the panel; yield null still advances each frame even though timeScale is 0.
        do
        {
            yield return null;
        } while (!Input.GetKeyDown(KeyCode.Z));
        Time.timeScale = 1;
        gameObject.SetActive(false);
        MainUI.SetActive(true);
    }
}
