/*
 * Handles a UI pointer click: calls GameStatusManager.SetGame, activates the assigned Player
 * object and hides the Panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayButton : MonoBehaviour,IPointerClickHandler{
    public GameObject Player,Panel,Cube;

    void Start(){
        
    }

    // Update is called once per frame
    void Update(){
        
    }

    public void OnPointerClick(PointerEventData eventData){
        GameStatusManager.Instance.SetGame();
        Player.SetActive(true);
        Panel.SetActive(false);
    }
}
