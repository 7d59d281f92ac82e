/*
 * Pooled label that shows the name of a touched fret's sound. It lifts into view near the top of
 * the camera, then accelerates upward until it leaves the screen and returns itself to the pool.
 * Init sets the text and resets the speed each time the label is reused, and enabling the object
 * starts the motion.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

using Torvotor.Utils;
using Torvotor.Guitar;

public class FretNameInfo : MonoBehaviour {

    Text text;
    Vector3 position;
    Transform cameraMainTransform;
    Transform transform;
    float speed = 1f;

    public void Init(FretTouchResult fretTouchResult)
    {
        text.text = GuitarSounds.GetFretSoundNameString(fretTouchResult);
        speed = 1f;
    }

    void Awake()
    {
        gameObject.name = "FretNameInfo";
        text = GetComponentInChildren<Text>();
        transform = gameObject.transform;
        cameraMainTransform = Camera.main.transform;
    }

    void OnEnable()
    {
        StartCoroutine(MoveUp());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator MoveUp()
    {
        // Waits one frame before reparenting and reading the position.
        yield return 0;
        transform.parent = GameManager.Instance.SpecialEffectsContainer;
        position = transform.position;



        // The top of the view is camera y plus orthographic size; with the top at 5, a label at
        // 3.5 has 1.5 of room and rises to 4.25, while one at 4 is placed at 4.67, 0.33 below the
        // top.
        if (cameraMainTransform.position.y + Camera.main.orthographicSize - transform.position.y >= 1.33f)
        {
            position.y += 0.75f;
        }
        else
        {
            position.y = cameraMainTransform.position.y + Camera.main.orthographicSize - 0.33f;
        }

        transform.position = position;



        yield return new WaitForSeconds(0.33f);
        while (transform.position.y< cameraMainTransform.position.y + Camera.main.orthographicSize+1)
        {
            yield return 0;
            // Speed grows by the frame time every frame, roughly 2.7 times per second at any frame
            // rate; the loop ends once the label is one unit above the top of the view.
            speed *= (1+Time.deltaTime);
            transform.position += Vector3.up * Time.deltaTime * speed;
        }

        gameObject.Recycle();
    }
}
