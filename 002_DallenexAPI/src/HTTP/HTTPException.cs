/*
 * Exception for HTTP errors that carries only a message, passed to the base exception.
 */
using UnityEngine;

namespace HTTP
{
	public class HTTPException : System.Exception
	{
		public HTTPException(string message) : base( message ){}
	}
}
