/*
 * Button handler that initializes the prototype service when invoked.
 */
using UnityEngine;

public class PlayProtoButton : MonoBehaviour
{
   public void PlayProto()
   {
        Bridavia.Core.Get<Proto.Services.IPrototypeService>().Initialize();

   }
}
