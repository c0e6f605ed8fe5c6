using UnityEngine;
using System;

/// <summary>
/// One crafting slot's saved state; the times decide when a build is done.
/// </summary>
[Serializable]
public class CreateSlotClass
{
	//Slot level descriptor to memory get button style
	public int 					SlotLevel;

	//Variables para tiempos correctos de creación de objetos:
	public bool 				isBusy;				//Selector de estado ocupado.
	public int 					actionSelector;		//Selector de objeto a construir.
	public bool 				isReady;			//Selector de estado listo para construir.
	public bool 				isTimeSetted;		//Selector para saber si ya está configurado el tiempo de inicio y final.
	public bool 				isInternetTime;		//Selector para saber si pedimos el tiempo de internet.
	public DateTime 			StartTime;			//Hora en la que se encargó el Slot para elaborar un objeto.
	public DateTime 			FinishTime;			//Hora en la que se acaba dicho "Slot Timer".
	public float 				BuildWaitingTime;	//Tiempo que se ha de esperar.
	/// <summary>
	/// Stays between zero and the full build time.
	/// </summary>
	public TimeSpan 			RemainingTime;		//Tiempo que falta quedando entre cero y lo que costará elaborar el objeto.
	public bool				boughtWithDiamonds;	//Selector para saber si se ha comprado utilizando diamantes.
	/// <summary>
	/// Set when the online time check yields a negative result.
	/// </summary>
	public bool				internetTimeIsNegative;

	public float				offlineTimer;

	//Elementos para Gráficos:
	public int						ItemID;
	public Texture2D 				ItemIcon;
	public Texture2D 				SlotIconFree;
	public Texture2D 				SlotIconBlocked;
}
