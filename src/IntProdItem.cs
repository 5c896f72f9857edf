/*
 * Holds ten public string fields as a plain data record; its only behaviour is the two
 * constructors.
 */
namespace Library
{
	public class IntProdItem
	{
		public string	assembly_dir;
		public string	assembly_name;
		public string	service_gate;
		public string	update_build;
		public string	resource_name;
		public string	about;
		public string	name_company;
		public string	name_system;
		public string	name_product;
		public string	product_index;

		/// <summary>
		/// Starts every field as an empty string rather than null, so callers can read Length
		/// without a null check.
		/// </summary>
		public IntProdItem()
		{
			assembly_dir	= string.Empty;
			assembly_name	= string.Empty;
			service_gate	= string.Empty;
			update_build	= string.Empty;
			resource_name	= string.Empty;
			about			= string.Empty;
			name_company	= string.Empty;
			name_system		= string.Empty;
			name_product	= string.Empty;
			product_index	= string.Empty;
		}
		/// <summary>
		/// Copies each argument into the field of the same name unchanged, with no trimming or null
		/// check.
		/// </summary>
		public IntProdItem(string assembly_dir,string assembly_name,string service_gate,string update_build,string resource_name
						  ,string about,string name_company,string name_system,string name_product,string product_index)
		{
			this.assembly_dir	= assembly_dir	;
			this.assembly_name	= assembly_name	;
			this.service_gate	= service_gate	;
			this.update_build	= update_build	;
			this.resource_name	= resource_name	;
			this.about			= about			;
			this.name_company	= name_company	;
			this.name_system	= name_system	;
			this.name_product	= name_product	;
			this.product_index	= product_index	;
		}
	}
}
