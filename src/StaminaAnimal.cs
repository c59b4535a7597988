/*
 * Keeps a static stamina value per animal. Each one drains one unit per second while that animal
 * is possessed and refills otherwise. At zero the soul is forced out, and the values are mirrored
 * to three sliders. Because the fields are static, the change zones read them directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class StaminaAnimal : MonoBehaviour
{
    public static float staminaPerro = 120;
    public static float staminaAguila = 120;
    public static float staminaPulpo = 120;

    [SerializeField]
    private Slider sliderLobo;
    [SerializeField]
    private Slider sliderAguila;
    [SerializeField]
    private Slider sliderPulpo;
    // Update is called once per frame
    void Update()
    {
        if (Alma.Instance.esAnimal && Alma.Instance.esPerro)
        {
            staminaPerro-= Time.deltaTime;
        }
        else
        {
            // Refilling stops only after the value passes 120, so it can end slightly above. For
            // example, 119.99 plus a 0.02 frame gives 120.01.
            if(staminaPerro<=120)
                staminaPerro+= Time.deltaTime;
        }

        if (Alma.Instance.esAnimal && Alma.Instance.esAguila)
        {
            staminaAguila-= Time.deltaTime;
        }
        else
        {
            if (staminaAguila <= 120)
                staminaAguila+= Time.deltaTime;
        }

        if (Alma.Instance.esAnimal && Alma.Instance.esPulpo)
        {
            staminaPulpo-= Time.deltaTime;
        }
        else
        {
            if (staminaPulpo <= 120)
                staminaPulpo+= Time.deltaTime;
        }

        #region GestionEnergias
        // Starting from full, a possession lasts about 120 seconds before this check fires.
        if (staminaPerro <= 0 && Alma.Instance.esPerro)
        {
            // Perro, Aguila and Pulpo must be on this same GameObject.
            GetComponent<Perro>().CambiarAlma();
        }
        if (staminaAguila <= 0 && Alma.Instance.esAguila)
        {
            GetComponent<Aguila>().CambiarAlma();
        }
        if (staminaPulpo <= 0 && Alma.Instance.esPulpo)
        {
            GetComponent<Pulpo>().CambiarAlma();
        }
        #endregion

        sliderAguila.value = staminaAguila;
        sliderLobo.value = staminaPerro;
        sliderPulpo.value=staminaPulpo;
    }
}
