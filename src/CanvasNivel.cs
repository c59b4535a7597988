/*
 * Fades the level canvas from opaque down to 0.2 alpha, then hides the black backdrop and fades
 * the canvas back up.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasNivel : MonoBehaviour
{
   private CanvasGroup canvas;

    [SerializeField] private float velocidadFadeIn;
    [SerializeField] private Image fondoNegro;

    private bool inicio;
    private void Start()     
    {
        canvas = GetComponent<CanvasGroup>();
        canvas.alpha = 1;
        fondoNegro.color = new Color(0, 0, 0, 1);
    }

    private void Update()
    {
        // inicio latches true the first time alpha is 0.2 or less, and from then on only the else
        // branch runs; for example, velocidadFadeIn 0.5 at 60 fps adds about 0.008 alpha per
        // frame.
        if (canvas.alpha > 0.2 && !inicio)
        {
            canvas.alpha -= Time.deltaTime * velocidadFadeIn;
        }
        else
        {
            inicio = true;
            fondoNegro.gameObject.SetActive(false);
            canvas.alpha += Time.deltaTime * velocidadFadeIn;
        }
    }
}
