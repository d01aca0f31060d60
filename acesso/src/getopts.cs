using System;

/// <summary>
/// Options list with default values. Map string arguments to an options list.
/// <code>
/// string[,] my_params = {
///    {name, default_value, description},
///    {"HOST","127.0.0.1","IP for server"},   
///    {"PORT","8080","Port for server"},
///    {"DOC_ROOT","/var/www/html","Document Root"}
/// 
///    };
///  Getopts opts = new Getopts(my_params, args);
///  string my_doc_root = opts.getValue("DOC_ROOT");
/// </code>
/// </summary>
public class Getopts
{
    private string[,] config;

    /// <summary>
    /// Constructor with default values and its description.
    /// </summary>
    /// <param name="c">Each element {name, default_value, description}.</param>
    /// <param name="args">Command line argument (main String[] args).</param>
    public Getopts(string[,] c, string[] args)
    {
        config = c;

        // Reads arguments as "--name value" pairs; a trailing single argument is ignored and
        // unknown names are ignored.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            for (int j = 0; j < (c.Length / 3); j++)
            {
                if (("--" + c[j, 0]) == args[i])
                {
                    // This writes into the caller's array, so the defaults passed in are changed
                    // too.
                    config[j, 1] = args[i + 1];
                }
            }
        }
    }
    /// <summary>
    /// Return the value of a given field.
    /// </summary>
    /// <param name="field"> The field to find value.</param>
    /// <returns> Its value.</returns>
    public string getValue(string field)
    {
        for (int i = 0; i < (config.Length / 3); i++)
        {
            if (config[i, 0] == field)
            {
                return config[i, 1];
            }
        }
        // Unknown fields return null, which makes int.Parse callers throw.
        return null;
    }
}
