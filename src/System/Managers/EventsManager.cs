using System;
using System.Collections.Generic;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Events.Bases;
using UnityEngine;

namespace System.Managers
{
    /// <summary>
    /// Essa é a classe de manipulação de eventos(pub/sub) principal do jogo.
    /// </summary>
    public class EventsManager : MonoBehaviour
    {
        /// <summary>
        /// Static, so listeners outlive any instance. Keys are exact types, so a listener for a
        /// base event type never gets derived events.
        /// </summary>
        private static readonly Dictionary<Type, Delegate> EventsToHandlers = new Dictionary<Type, Delegate>();

        public delegate void EventDelegate<in T>(T e) where T : GameEventBase;

        /// <summary>
        /// Adiciona ou remove um listener da classe de gerenciamento de eventos dependendo do AddOrRemoveenum também passado.
        /// </summary>
        /// <typeparam name="T">Apenas objetos do tipo GameEventBase. Essa restrição garante que tudo que está sendo
        /// emitido por esta classe sera um evento.</typeparam>
        /// <param name="addOrRemove">Enum que indica a operação a ser.</param>
        /// <param name="del">O delegate que será invocado pela fila de eventos.</param>
        public static void Listener<T>(System.Constants.Enums.AddOrRemove addOrRemove, EventDelegate<T> del)
             where T : GameEventBase
        {
            // After quit starts, add and remove are both ignored.
            if (applicationIsQuitting) return;

            switch (addOrRemove)
            {
                case System.Constants.Enums.AddOrRemove.Add: AddListener(del); break;
                case System.Constants.Enums.AddOrRemove.Remove: RemoveListener(del); break;
            }
        }

        /// <summary>
        /// Cria uma notificação para eventos relacionados ao objeto de evento passado.
        /// </summary>
        /// <typeparam name="T">Tipo do evento.</typeparam>
        public static void Raise<T>(T e) where T : GameEventBase
        {
            if (applicationIsQuitting) return;

            if (e == null)
            {
                Debug.LogError($"Trying to raise null event. \nTry not to raise events in MBBAwake()");
                return;
            }

            Delegate value;
            // Looks up typeof(T), the compile-time type. Raising through a base-typed variable
            // goes to base-type listeners.
            if (!EventsToHandlers.TryGetValue(typeof(T), out value))
            {
                if (GlobalDebugSwitches.DebugInfoEnabled) Debug.Log($"Tried to raise {e} but it had no listeners.");
                return;
            }

            //caso exista evento que pode ser tratado ...
            (value as EventDelegate<T>)?.Invoke(e);
        }

        /// <summary>
        /// Indica se existem eventos para o tipo de evento passado.
        /// </summary>
        public static bool EventExists<T>() where T : GameEventBase
        {
            Delegate d;
            return EventsToHandlers.TryGetValue(typeof(T), out d);
        }

        private static void AddListener<T>(EventDelegate<T> handler) where T : GameEventBase
        {
            Delegate d;
            // se já existir um evento do tipo que você está querendo registrar..
            if (EventsToHandlers.TryGetValue(typeof(T), out d))
            {
                // Remove then Combine keeps one copy of a handler however many times it is added,
                // and moves it to the end of the call order.
                d = Delegate.Remove(d, handler);
                EventsToHandlers[typeof(T)] = Delegate.Combine(d, handler);
            }
            else EventsToHandlers[typeof(T)] = handler;
        }

        private static void RemoveListener<T>(EventDelegate<T> handler) where T : GameEventBase
        {
            if (applicationIsQuitting) return;

            Delegate d;
            if (EventsToHandlers.TryGetValue(typeof(T), out d))
            {
                Delegate del = Delegate.Remove(d, handler);
                // Delegate.Remove returns null once the last handler is gone. The key is dropped,
                // so EventExists then returns false.
                if (del == null) EventsToHandlers.Remove(typeof(T));
                else EventsToHandlers[typeof(T)] = del;
            }
        }

        /// <summary>
        /// Observa se a aplicação está sendo encerrada para evitar erros depois do encerramento.
        /// </summary>
        private static bool applicationIsQuitting;
        private void OnApplicationQuit()
        {
            // Static and never reset, so it stays true for the rest of the process.
            applicationIsQuitting = true;
        }
    }
}
