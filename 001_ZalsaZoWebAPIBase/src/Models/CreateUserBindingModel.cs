/*
 * Request body listing employee IDs for user creation; ModelName holds the type name.
 */
using System.Collections.Generic;

namespace ZalsaZo.WebAPI.Base.Models
{
	public class CreateUserBindingModel
	{
		public List<int> EmployeeList { get; set; }

		public static readonly string ModelName = typeof(CreateUserBindingModel).Name;
	}
}
