/*
 * Mouse handler for one crane button. A non-central button acts only while it is held: OnMouseDown
 * copies numOfButn into kran.numOfAction and starts the vertical sound (1, 3) or the horizontal
 * sound (2, 4), and OnMouseUp or OnMouseExit sets the code back to 0, stops that sound and
 * restores the unpressed sign. Dragging the pointer off the button therefore stops the crane. The
 * central button instead toggles the magnet through Kran.CentralButton and flips its own sign.
 * Presses count only while kran.panelOn is set, but releases and exits always reset.
 */
using UnityEngine;

public class KranButton : MonoBehaviour
{
    public Kran kran;
    public GameObject sign, signpressed;

    /// <summary>
    /// This should use the same codes as Kran.Update, 1 to 4; any other value moves nothing and
    /// plays no sound.
    /// </summary>
    public int numOfButn;
    public bool central;

    public ParticleSystem ps;

    private void OnEnable()
    {
        sign.SetActive(true);
        signpressed.SetActive(false);
        ps.Stop();
    }

    private void OnMouseEnter()
    {
        if (kran.panelOn)
        {
            ps.Play();
        }
    }

    private void OnMouseExit()
    {
        // The hover particles stop on exit even when the panel is off.
        ps.Stop();
        if (!central)
        {
            sign.SetActive(true);
            signpressed.SetActive(false);
            // The code is cleared whatever its current value, so leaving any non-central button
            // halts all crane motion.
            kran.numOfAction = 0;
            switch (numOfButn)
            {
                case 1:
                    kran.sourceVerMag.Stop();
                    break;
                case 3:
                    kran.sourceVerMag.Stop();
                    break;
                case 2:
                    kran.sourceHorMag.Stop();
                    break;
                case 4:
                    kran.sourceHorMag.Stop();
                    break;
                    
            }
            
        }

    }

    private void OnMouseDown()
    {
        if (kran.panelOn)
        {
            if (!central)
            {
                kran.numOfAction = numOfButn;
                sign.SetActive(false);
                signpressed.SetActive(true);

                switch (numOfButn)
                {
                    case 1:
                        kran.sourceVerMag.Play();
                        break;
                    case 3:
                        kran.sourceVerMag.Play();
                        break;
                    case 2:
                        kran.sourceHorMag.Play();
                        break;
                    case 4:
                        kran.sourceHorMag.Play();
                        break;

                }
            }
            else
            {
                kran.CentralButton();
                // A visible sign means the magnet is off. This holds because both OnEnable methods
                // reset together, showing the sign and turning the magnet off.
                if (sign.activeInHierarchy)
                {
                    sign.SetActive(false);
                    signpressed.SetActive(true);
                }
                else
                {
                    sign.SetActive(true);
                    signpressed.SetActive(false);
                }
            }
        }


    }

    private void OnMouseUp()
    {
        // The central button does nothing on release, so its toggle persists.
        if (!central)
        {
            sign.SetActive(true);
            signpressed.SetActive(false);
            kran.numOfAction = 0;

            switch (numOfButn)
            {
                case 1:
                    kran.sourceVerMag.Stop();
                    break;
                case 3:
                    kran.sourceVerMag.Stop();
                    break;
                case 2:
                    kran.sourceHorMag.Stop();
                    break;
                case 4:
                    kran.sourceHorMag.Stop();
                    break;
                    
            }
        }

    }

}
