using System;
using System.Collections.Generic;
using UnityEngine;

namespace ObreDor {
	// One instance a type, made at the first Get unless an InstanceBehaviour put itself in.
	public static class InstancePool {
		static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

		public static T Get<T>() where T : new() {
			object instance;
			if (!instances.TryGetValue(typeof(T), out instance)) {
				instances[typeof(T)] = instance = new T();
			}
			return (T)instance;
		}

		public static void Put(object instance) {
			instances[instance.GetType()] = instance;
		}
	}

	public class InstanceBehaviour : MonoBehaviour {
		protected virtual void Awake() {
			InstancePool.Put(this);
		}
	}
}
