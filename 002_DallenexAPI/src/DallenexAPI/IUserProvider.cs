/*
 * Factory contract whose CreateUser hands back a new User instance.
 */
using UnityEngine;

namespace DallenexAPI {
	public interface IUserProvider {
		User CreateUser();
	}
}
