/*
 * Tracks whether this character is touching an object whose tag counts as success or failure. Both
 * collisions and trigger contacts count. In Start it registers itself with the scene's
 * GameStateController for each list of tags that is non-empty. Satisfy falls back to Normal when a
 * satisfying contact ends.
 */
using UnityEngine;

/// <summary>
/// A character that touches of tagged objects make Satisfy or Failed, for GameStateController.
/// </summary>
public class CharacterInterface : MonoBehaviour {
    public enum CharacterStatus { Normal, Satisfy, Failed }

    public CharacterStatus collisionStatus = CharacterStatus.Normal;
    public string[] satisfyTags;
    public string[] failTags;

    void Start() {
        GameStateController controller = FindObjectOfType<GameStateController>();
        // With no controller in the scene, the status is still tracked but nothing is registered.
        if (controller == null) return;
        if (satisfyTags != null && satisfyTags.Length > 0) {
            controller.addAsSatisfyCharacter(this);
        }
        if (failTags != null && failTags.Length > 0) {
            controller.addAsFailableCharacter(this);
        }
    }

    // Failed stays once reached.
    void touch(string tag) {
        if (collisionStatus == CharacterStatus.Failed) return;
        // A tag found in both lists counts as failure, because failTags is checked first.
        if (UniversalFunc.isExist(tag, failTags)) {
            collisionStatus = CharacterStatus.Failed;
        }
        else if (UniversalFunc.isExist(tag, satisfyTags)) {
            collisionStatus = CharacterStatus.Satisfy;
        }
    }

    void leave(string tag) {
        if (collisionStatus == CharacterStatus.Satisfy && UniversalFunc.isExist(tag, satisfyTags)) {
            collisionStatus = CharacterStatus.Normal;
        }
    }

    void OnCollisionEnter2D(Collision2D collision) {
        touch(collision.transform.tag);
    }

    void OnCollisionExit2D(Collision2D collision) {
        leave(collision.transform.tag);
    }

    void OnTriggerEnter2D(Collider2D other) {
        touch(other.transform.tag);
    }

    void OnTriggerExit2D(Collider2D other) {
        leave(other.transform.tag);
    }
}
