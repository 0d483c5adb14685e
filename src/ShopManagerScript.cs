/*
 * Runs the shop screen against the purchase manager held in EstadoJuego.estadoJuego.managerIAP.
 * Awake subscribes eight handlers to its events and OnDestroy removes the same eight, so they live
 * only as long as this object. A buy press clears botonesActivados, stores the item index in
 * numButton and calls BuyItem with that entry of Constants.androidSkus. The OK, error, cancel,
 * not-allowed and not-configured handlers set the flag back. Purchases end up as PlayerPrefs keys
 * that Preferences and the buy presses read back.
 */
using System;
using UnityEngine;

public class ShopManagerScript : MonoBehaviour
{
    public GameObject button0;
    public GameObject button1;
    public GameObject button2;
    public GameObject restore;
    public GameObject cameraError;
    public GameObject cameraHave;
    /// <summary>
    /// Gate for the buy buttons: while it is false, pulsado1 to pulsado3 do nothing.
    /// </summary>
    public bool botonesActivados;

    /// <summary>
    /// Index of the last pressed buy button into Constants.androidSkus. It stays -1 until a button
    /// is pressed, which keeps HandleEvntPurchaseProductError from showing cameraError.
    /// </summary>
    private int numButton=-1;

    void Awake() {

        EstadoJuego.estadoJuego.managerIAP.EvntPurchaseProductOK += HandleEvntPurchaseProductOK;
        EstadoJuego.estadoJuego.managerIAP.EvntPurchaseProductError += HandleEvntPurchaseProductError;
        EstadoJuego.estadoJuego.managerIAP.EvntPurchaseProductCancelled += HandleEvntPurchaseProductCancelled;
        EstadoJuego.estadoJuego.managerIAP.EvntPurchasesNotAllowed += HandleEvntPurchasesNotAllowed;
        EstadoJuego.estadoJuego.managerIAP.EvntPurchasesNotConfigured += HandleEvntPurchasesNotConfigured;
        EstadoJuego.estadoJuego.managerIAP.EvntGetInventoryDone += HandleEvntGetInventoryDone;
        EstadoJuego.estadoJuego.managerIAP.EvntPurchaseRestored += HandleEvntPurchaseRestored;
        EstadoJuego.estadoJuego.managerIAP.EvntPurchaseNotRestored += HandleEvntPurchaseNotRestored;
        

    }

    void HandleEvntPurchaseNotRestored(string obj){

    }

    void HandleEvntPurchaseRestored(){

    }

    /// <summary>
    /// Matches each inventory entry by productID against Constants.androidSkus, so the SKU's
    /// position picks the key: 0 sets Pistas to 10, 1 sets REMOVE_ADS and 2 sets EXTRA_LEVELS_1.
    /// Only entries in the Purchased state count. The in-app data is then marked read and the
    /// buttons are enabled, even when the list is empty.
    /// </summary>
    void HandleEvntGetInventoryDone(){

            for(int i=0;i<EstadoJuego.estadoJuego.managerIAP.aPurchaseList.Count;i++){
                        for( int j=0;j<Constants.androidSkus.Length;j++){
                            if(EstadoJuego.estadoJuego.managerIAP.aPurchaseList[i].productID==Constants.androidSkus[j]
                                && EstadoJuego.estadoJuego.managerIAP.aPurchaseList[i].purchaseState==GooglePurchase.GooglePurchaseState.Purchased){
                                if(j==0){
                                    PlayerPrefs.SetInt("Pistas",10);
                                }else if(j==1){
                                    PlayerPrefs.SetInt("REMOVE_ADS",1);
                                }else if(j==2){
                                    PlayerPrefs.SetInt("EXTRA_LEVELS_1",1);
                                }
                            }
                        }

            }

            Preferences.setReadedInApps();
            botonesActivados = true;

    }

    void HandleEvntPurchasesNotConfigured(){
        botonesActivados = true;
    }

    void HandleEvntPurchasesNotAllowed(){
        botonesActivados = true;
    }

    void HandleEvntPurchaseProductCancelled(){
        botonesActivados = true;
    }

    /// <summary>
    /// Compares the identifier with fixed product strings. An identifier matching none of them
    /// writes nothing but still re-enables the buttons. mostrarMensajeComprado has an empty body,
    /// so no message appears.
    /// </summary>
    void HandleEvntPurchaseProductOK(string identificador){

        if (identificador.Equals("coins_10"))
        {
            PlayerPrefs.SetInt("Pistas", 10);
            mostrarMensajeComprado(0);
        }
        else if (identificador.Equals("remove_ads"))
        {
            PlayerPrefs.SetInt("REMOVE_ADS", 1);
            mostrarMensajeComprado(1);
        }
        else if (identificador.Equals("pack_chalenges_1"))
        {
            PlayerPrefs.SetInt("EXTRA_LEVELS_1", 1);
            mostrarMensajeComprado(2);
        }

        botonesActivados = true;
    
    }

    /// <summary>
    /// mostrarError ignores its index and always shows cameraError. numButton keeps its last value,
    /// so a later error shows it again.
    /// </summary>
    void HandleEvntPurchaseProductError(){
        if(numButton != -1){
            mostrarError(numButton);
        }
        botonesActivados = true;
    }



    void OnDestroy() {

        EstadoJuego.estadoJuego.managerIAP.EvntPurchaseProductOK -= HandleEvntPurchaseProductOK;
        EstadoJuego.estadoJuego.managerIAP.EvntPurchaseProductError -= HandleEvntPurchaseProductError;
        EstadoJuego.estadoJuego.managerIAP.EvntPurchaseProductCancelled -= HandleEvntPurchaseProductCancelled;
        EstadoJuego.estadoJuego.managerIAP.EvntPurchasesNotAllowed -= HandleEvntPurchasesNotAllowed;
        EstadoJuego.estadoJuego.managerIAP.EvntPurchasesNotConfigured -= HandleEvntPurchasesNotConfigured;
        EstadoJuego.estadoJuego.managerIAP.EvntGetInventoryDone -= HandleEvntGetInventoryDone;
        EstadoJuego.estadoJuego.managerIAP.EvntPurchaseRestored -= HandleEvntPurchaseRestored;
        EstadoJuego.estadoJuego.managerIAP.EvntPurchaseNotRestored -= HandleEvntPurchaseNotRestored;
    }

    // Use this for initialization
    void Start()
    {
        // Here entries are mapped by their position in aPurchaseList, not by productID: entry 0
        // sets Pistas to 10, entry 1 sets REMOVE_ADS, entry 2 sets EXTRA_LEVELS_1, and later
        // entries write nothing.
        botonesActivados = true;
        for(int i=0;i<EstadoJuego.estadoJuego.managerIAP.aPurchaseList.Count;i++){
            if(EstadoJuego.estadoJuego.managerIAP.aPurchaseList[i].purchaseState.Equals(GooglePurchase.GooglePurchaseState.Purchased)){
                        if(i==0){
                            PlayerPrefs.SetInt("Pistas",10);
                        }else if(i==1){
                            PlayerPrefs.SetInt("REMOVE_ADS",1);
                        }else if(i==2){
                            PlayerPrefs.SetInt("EXTRA_LEVELS_1",1);
                        }
            }
        }

        Preferences.setReadedInApps();

    }

    private void buyItem(int pos) {

    }

    public void pulsado1()
    {
        if (botonesActivados)
        {
            // The default of 11 makes a missing Pistas key count as held, so cameraHave opens. A
            // purchase starts only when the stored value is 0 or below.
            if (PlayerPrefs.GetInt("Pistas", 11) > 0)
            {
                cameraHave.SetActive(true);
            }
            else
            {
                botonesActivados=false;
                numButton = 0;
                // Only this item passes true as the second BuyItem argument; the other two pass
                // false.
                EstadoJuego.estadoJuego.managerIAP.BuyItem(Constants.androidSkus[numButton], true);
            }
        }
    }

    public void pulsado2()
    {
        if (botonesActivados)
        {
            if (Preferences.getPurchaseAds())
            {
                cameraHave.SetActive(true);
            }
            else
            {
                botonesActivados=false;
                numButton = 1;
                EstadoJuego.estadoJuego.managerIAP.BuyItem(Constants.androidSkus[numButton], false);
            }
        }
    }

    public void pulsado3()
    {
        if (botonesActivados)
        {
            if (Preferences.getPurchaseExtraLevels1())
            {
                cameraHave.SetActive(true);
            }
            else
            {
                botonesActivados=false;
                numButton = 2;
                EstadoJuego.estadoJuego.managerIAP.BuyItem(Constants.androidSkus[numButton], false);
            }
        }
    }

    /// <summary>
    /// It starts a restore without checking botonesActivados.
    /// </summary>
    public void pulsadoRestore()
    {
        botonesActivados=false;
		EstadoJuego.estadoJuego.managerIAP.RestorePurchases();

    }


    private void mostrarError(int pos)
    {
        cameraError.SetActive(true);

    }

    /// <summary>
    /// Picks one of the three buttons by index; any index outside 0 to 2 falls back to button0.
    /// </summary>
    private void ocultarButton(int pos)
    {
        GameObject botonAOcultar = button0;
        switch (pos)
        {
            case 0:
                botonAOcultar = button0;
                break;
            case 1:
                botonAOcultar = button1;
                break;
            case 2:
                botonAOcultar = button2;
                break;
            default:
                botonAOcultar = button0;
                break;
        }
        botonAOcultar.SetActive(false);

    }

    /// <summary>
    /// Only indices 1 and 2 have a stored flag; index 0 and any other index write nothing.
    /// </summary>
    private void saveInApp(int pos)
    {
        switch (pos)
        {
            case 1:
                Preferences.setPurchaseAds();
                break;
            case 2:
                Preferences.setPurchaseExtraLevels1();
                break;
        }
    }

    private void mostrarMensajeComprado(int pos)
    {
    }

    /// <summary>
    /// Uses the same checks as the buy presses, so a button is hidden exactly when pressing it
    /// would open cameraHave instead of buying.
    /// </summary>
    private void ocultarButtons()
    {

        if (PlayerPrefs.GetInt("Pistas", 11) > 0)
        {
            ocultarButton(0);
        }
        if (Preferences.getPurchaseAds())
        {
            ocultarButton(1);
        }
        if (Preferences.getPurchaseExtraLevels1())
        {
            ocultarButton(2);
        }


    }

    /// <summary>
    /// Writes through Preferences for the two flag products only; coins_10 and any other id are
    /// ignored.
    /// </summary>
    private void changePreferences(string productId)
    {
        switch (productId)
        {
            case "remove_ads":
                Preferences.setPurchaseAds();
                break;
            case "pack_chalenges_1":
                Preferences.setPurchaseExtraLevels1();
                break;
        }
    }

    /// <summary>
    /// Close the two popups opened by the buy and error paths.
    /// </summary>
    public void quitarCameraError()
    {
        cameraError.SetActive(false);

    }

    public void quitarCameraHave()
    {
        cameraHave.SetActive(false);

    }
}
