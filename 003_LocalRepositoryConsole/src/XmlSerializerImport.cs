using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.CodeDom;
using System.CodeDom.Compiler;

namespace LocalRepositoryConsole
{
    public class XmlSerializerImport
    {
        XmlSchemaImporter schemaImporter = null;
        /// <summary>
        /// Created once and only added to, so repeated Import calls add to the same collection.
        /// </summary>
        XmlSchemas schemas = new XmlSchemas();

        public XmlSerializerImport()
        {
        }

        public void Import(XmlSchemaSet set)
        {
            if (set == null) throw new ArgumentNullException("set", "Missing XmlSchema set");

            if (!set.IsCompiled)
            {
                set.Compile();
            }

            // This list is filled across the whole loop, so a schema is skipped only if it, or a
            // schema enumerated before it, imports its target namespace with a schemaLocation; the
            // enumeration order of set.Schemas() therefore decides which copy is kept.
            List<string> importedNamespaces = new List<string>();
            foreach (XmlSchema schema in set.Schemas())
            {
                if (schema == null) continue;
                // The XSD namespace describes the built-in types and must not be exported as
                // classes.
                if (schema.TargetNamespace == "http://www.w3.org/2001/XMLSchema") continue;

                if (schema.Includes != null)
                {
                    foreach (XmlSchemaObject include in schema.Includes)
                    {
                        XmlSchemaImport schemaImport = include as XmlSchemaImport;
                        if (schemaImport == null) continue;
                        if (schemaImport.Schema != null && !String.IsNullOrEmpty(schemaImport.SchemaLocation) && !String.IsNullOrEmpty(schemaImport.Schema.TargetNamespace))
                            importedNamespaces.Add(schemaImport.Schema.TargetNamespace);
                    }
                }
                if (importedNamespaces.Contains(schema.TargetNamespace)) continue;
                schemas.Add(schema);
            }

            // The importer is built on the compiled collection, so any schema added afterwards is
            // not seen until Import runs again.
            schemas.Compile(null, true);
            schemaImporter = new XmlSchemaImporter(schemas);
        }

        public CodeCompileUnit CodeCompileUnit
        {
            get
            {
                if (schemaImporter == null) throw new NullReferenceException("Schema must be imported for serialization");

                // Types and elements share this list across all schemas, so an element whose
                // qualified name matches an already exported type or element is not exported
                // again.
                List<XmlQualifiedName> processedTypes = new List<XmlQualifiedName>();
                NameValueCollection namespaces = new NameValueCollection();
                CodeCompileUnit ccu = new CodeCompileUnit();
                foreach (XmlSchema schema in schemas)
                {
                    string clrNamespace = CreateClrNamespace(schema.TargetNamespace, string.Empty);
                    // Set keeps one value for a namespace that several schemas share.
                    namespaces.Set(schema.TargetNamespace, clrNamespace);

                    CodeNamespace codeNamespace = new CodeNamespace(clrNamespace);
                    ccu.Namespaces.Add(codeNamespace);

                    // Adds a using for the namespace of XmlAttributeAttribute, which the exported
                    // serialization attributes live in.
                    AddImports(codeNamespace, GetNamespacesForTypes(new Type[] { typeof(XmlAttributeAttribute) }));

                    // GenerateOrder makes the exporter write explicit Order values on members,
                    // keeping the XML element sequence of the schema.
                    XmlCodeExporter codeExporter = new XmlCodeExporter(codeNamespace, ccu, CodeGenerationOptions.GenerateOrder);
                    foreach (XmlSchemaType xsdType in schema.SchemaTypes.Values)
                    {
                        if (processedTypes.Contains(xsdType.QualifiedName)) continue;
                        processedTypes.Add(xsdType.QualifiedName);
                        codeExporter.ExportTypeMapping(schemaImporter.ImportSchemaType(xsdType.QualifiedName));
                    }

                    foreach (XmlSchemaElement xsdElement in schema.Elements.Values)
                    {
                        // Abstract elements cannot appear in an instance document, so no mapping
                        // is made for them.
                        if (xsdElement.IsAbstract) continue;
                        if (processedTypes.Contains(xsdElement.QualifiedName)) continue;
                        processedTypes.Add(xsdElement.QualifiedName);
                        codeExporter.ExportTypeMapping(schemaImporter.ImportTypeMapping(xsdElement.QualifiedName));
                    }

                    RemoveAttributes(codeNamespace);

                    // Throws if any generated identifier is not valid, rather than returning a
                    // unit that would not compile.
                    CodeGenerator.ValidateIdentifiers(codeNamespace);
                }

                if (namespaces.Count > 0)
                {
                    foreach (string ns in namespaces.Keys)
                    {
                        CodeAttributeDeclaration contractNamespaceAttribute =
                          new CodeAttributeDeclaration(typeof(System.Runtime.Serialization.ContractNamespaceAttribute).FullName,
                          new CodeAttributeArgument(new CodePrimitiveExpression(ns)),
                          new CodeAttributeArgument("ClrNamespace", new CodePrimitiveExpression(namespaces[ns])));
                        ccu.AssemblyCustomAttributes.Add(contractNamespaceAttribute);
                    }
                }
                return ccu;
            }
        }

        /// <summary>
        /// Collects first and removes afterwards, because removing from CustomAttributes while
        /// enumerating it is not allowed.
        /// </summary>
        private void RemoveAttributes(CodeNamespace ns)
        {
            foreach (CodeTypeDeclaration ctd in ns.Types)
            {
                List<CodeAttributeDeclaration> removeAttributes = new List<CodeAttributeDeclaration>();
                foreach (CodeAttributeDeclaration ad in ctd.CustomAttributes)
                {
                    if (ad.Name == "System.Diagnostics.DebuggerStepThroughAttribute" || ad.Name == "System.CodeDom.Compiler.GeneratedCodeAttribute")
                    {
                        removeAttributes.Add(ad);
                    }
                }
                foreach (CodeAttributeDeclaration ad in removeAttributes)
                {
                    ctd.CustomAttributes.Remove(ad);
                }
            }
        }

        /// <summary>
        /// Returns the distinct namespace parts of the type names; a type name with no dot adds
        /// nothing, and the Hashtable gives the keys in no set order.
        /// </summary>
        private string[] GetNamespacesForTypes(Type[] types)
        {
            Hashtable namespaces = new Hashtable();
            for (int i = 0; i < types.Length; i++)
            {
                string fullName = types[i].FullName;
                int index = fullName.LastIndexOf('.');
                if (index > 0)
                {
                    namespaces[fullName.Substring(0, index)] = types[i];
                }
            }
            string[] nsArray = new string[namespaces.Keys.Count];
            namespaces.Keys.CopyTo(nsArray, 0);
            return nsArray;
        }

        private void AddImports(CodeNamespace codeNamespace, string[] namespaces)
        {
            foreach (string ns in namespaces)
            {
                codeNamespace.Imports.Add(new CodeNamespaceImport(ns));
            }
        }

        private string CreateClrNamespace(string @namespace, string defaultNamespace)
        {
            if (String.IsNullOrEmpty(@namespace))
            {
                return defaultNamespace;
            }

            string result = String.Empty;

            // If the namespace is a fully qualifed URI, parse the Host and Path parts
            if (Uri.IsWellFormedUriString(@namespace, UriKind.Absolute))
            {
                Uri uri = new Uri(@namespace);
                result = uri.Host + uri.LocalPath;
            }
            else
                result = @namespace.Trim().Trim('.');

            // new namespace will be cleanNS or min the length
            StringBuilder cleanNamespace = new StringBuilder();

            // cleanup segments that are not 
            result = result.Trim().Trim('/').Replace("/", ".");
            // The output is capped at 511 characters, however long the input is.
            for (int i = 0; i < result.Length && cleanNamespace.Length < 511; i++)
            {
                char c = result[i];
                // A leading or trailing dot becomes '_' so that no namespace segment is left
                // empty.
                if (cleanNamespace.Length == 0 && c == '.')
                    cleanNamespace.Append('_');

                else if (c == '.' && i + 1 == result.Length)
                    cleanNamespace.Append('_');

                // remove hyphens
                else if (c == '-')
                { }

                // namespace segment should not start with a digit
                else if (c == '.' && (i + 1 < result.Length) && Char.IsDigit(result[i + 1]))
                {
                    // Keeps the dot and prefixes the next segment with '_', so "Company.2Data"
                    // becomes "Company._2Data".
                    cleanNamespace.Append('.');
                    cleanNamespace.Append('_');
                }
                else if (c == ':')
                    cleanNamespace.Append('.');

                else
                    cleanNamespace.Append(c);
            }

            // Input made only of hyphens, for example, leaves nothing, so the default namespace is
            // used.
            if (cleanNamespace.Length == 0)
            {
                return defaultNamespace;
            }
            else
                return cleanNamespace.ToString();
        }
    }
}
