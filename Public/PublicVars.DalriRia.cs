using System;
using System.Configuration;
using System.IO;
using Public.DBManagement;

namespace Public
{
    public static partial class PublicVars
    {
        /// <summary>The web shops' FTP site, named by the config file (webFtpHost, webFtpUser, webFtpPassword, webFtpFolder).</summary>
        public static string webFtpHost
        {
            get { return ConfigurationManager.AppSettings["webFtpHost"] ?? string.Empty; }
        }

        public static string webFtpUser
        {
            get { return ConfigurationManager.AppSettings["webFtpUser"] ?? string.Empty; }
        }

        public static string webFtpPassword
        {
            get { return ConfigurationManager.AppSettings["webFtpPassword"] ?? string.Empty; }
        }

        public static string webFtpFolder
        {
            get { return ConfigurationManager.AppSettings["webFtpFolder"] ?? string.Empty; }
        }

        /// <summary>Opens the web shop database (the config file's "databaseWeb", web.db beside the exe by default, created from schemaWeb.sql when missing).</summary>
        public static string GetWebConString()
        {
            string file = ConfigurationManager.AppSettings["databaseWeb"];
            return MainAction.OpenDatabase(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.IsNullOrEmpty(file) ? "web.db" : file), "schemaWeb.sql", null);
        }
    }
}
