/*
 * Turns service metadata and stored schemas into sample XML and into compiled CLR types.
 * GetMessage resolves an operation's message through a WsdlImporter, finds its body and header
 * elements in compiled schemas, and writes sample XML for each through GetMessageBody,
 * WriteSample, WriteParticle and SampleValue. Header samples are gathered into one Headers
 * document by AddXmlHeader and read back by LoadXmlHeaders. The type side loads schemas from the
 * repository context by id or namespace, adds their imports recursively and compiles the set. It
 * then generates code with the data contract or XML serializer importer, compiles it in memory,
 * and the resulting assembly is inspected by GetTypeFromAssembly and WriteAllTypesInAssembly.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel.Description;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using Microsoft.CSharp;

namespace LocalRepositoryConsole
{
    /// <summary>
    /// Messages of an imported WSDL, sample bodies, headers and CLR types generated from the repository schemas
    /// </summary>
    public static class WsdlHelper
    {
        /// <summary>
        /// Input message of the operation, null when it has none
        /// </summary>
        public static MessageProperties GetInputMessage(WsdlImporter importer, string contractName, string operationName)
        {
            return GetMessage(importer, contractName, operationName, (int)DirectionType.Input);
        }

        /// <summary>
        /// Output message of the operation, null when it has none
        /// </summary>
        public static MessageProperties GetOutputMessage(WsdlImporter importer, string contractName, string operationName)
        {
            return GetMessage(importer, contractName, operationName, (int)DirectionType.Output);
        }

        /// <summary>
        /// Message of the operation in the direction (0 input, 1 output), null when it has none
        /// </summary>
        public static MessageProperties GetMessage(WsdlImporter importer, string contractName, string operationName, int direction)
        {
            // All contracts are imported on each call and the first one with a matching Name is
            // taken. An unknown contract or operation throws, while a missing message in the
            // requested direction only returns null.
            ContractDescription contract = importer.ImportAllContracts().FirstOrDefault(c => c.Name == contractName);
            if (contract == null)
                throw new Exception(string.Format("The contract '{0}' doesn't exist in the metadata", contractName));
            OperationDescription operation = contract.Operations.FirstOrDefault(o => o.Name == operationName);
            if (operation == null)
                throw new Exception(string.Format("The operation '{0}' doesn't exist in the contract '{1}'", operationName, contractName));
            // The direction is compared as an int with WCF's MessageDirection, where Input is 0
            // and Output is 1, so any other number finds nothing and yields null.
            MessageDescription message = operation.Messages.FirstOrDefault(m => (int)m.Direction == direction);
            if (message == null)
                return null;

            // A wrapped body is the wrapper element; a bare one is its first part.
            MessageBodyDescription body = message.Body;
            // When there is neither a wrapper nor a part, element stays null. The result then
            // takes the operation's name and leaves Schema, Type and Body null.
            XmlQualifiedName element = body.WrapperName != null ? new XmlQualifiedName(body.WrapperName, body.WrapperNamespace)
                : body.Parts.Count > 0 ? new XmlQualifiedName(body.Parts[0].Name, body.Parts[0].Namespace) : null;

            // The schemas of the WSDL's Types section stand in when the importer holds no loose schemas.
            XmlSchemaSet schemas = importer.XmlSchemas;
            // Only WsdlDocuments[0] is read in this fallback, so schemas in any further WSDL
            // documents are not searched.
            if (schemas.Count == 0)
            {
                schemas = new XmlSchemaSet();
                foreach (XmlSchema s in importer.WsdlDocuments[0].Types.Schemas)
                    schemas.Add(s);
            }
            // Compilation must come first. The Elements table, ElementSchemaType, AttributeUses
            // and ContentTypeParticle read by FindSchema and the sample writer are filled in only
            // by compiling.
            if (!schemas.IsCompiled)
                schemas.Compile();

            // headers starts null, so the first AddXmlHeader call creates the Headers root and
            // each later call appends to the returned text. It stays null for a message without
            // headers.
            string headers = null;
            foreach (MessageHeaderDescription header in message.Headers)
            {
                // Each header element must be declared in the schemas, otherwise FindSchema throws
                // and the whole call fails. Its sample XML is parsed back into an XElement for the
                // Schema property.
                XmlQualifiedName name = new XmlQualifiedName(header.Name, header.Namespace);
                headers = AddXmlHeader(new MessageHeader()
                {
                    Name = header.Name,
                    Namespace = header.Namespace,
                    Actor = header.Actor,
                    MustUnderstand = header.MustUnderstand,
                    Multiple = header.Multiple,
                    TypedHeader = header.TypedHeader,
                    ProtectionLevel = header.ProtectionLevel,
                    Schema = XElement.Parse(GetMessageBody(FindSchema(schemas, name), name))
                }, headers);
            }

            return new MessageProperties()
            {
                Id = Guid.Empty.ToString(),
                Name = element == null ? operation.Name : element.Name,
                Version = "1.0.0.0",
                Action = message.Action,
                Direction = message.Direction.ToString(),
                ProtectionLevel = message.ProtectionLevel.ToString(),
                Schema = element == null ? null : element.Namespace,
                Type = element == null ? null : element.Name,
                Body = element == null ? null : GetMessageBody(FindSchema(schemas, element), element),
                Headers = headers
            };
        }

        private static XmlSchema FindSchema(XmlSchemaSet schemas, XmlQualifiedName element)
        {
            // Searches the schemas of the element's target namespace and takes the first one that
            // declares the name as a global element. A name that exists only as a named type does
            // not match here.
            XmlSchema schema = schemas.Schemas(element.Namespace).Cast<XmlSchema>().FirstOrDefault(s => s.Elements.Contains(element));
            if (schema == null)
                throw new Exception(string.Format("The element '{0}' doesn't exist in the schemas", element));
            return schema;
        }

        /// <summary>
        /// Sample xml of the element (or of an element of the type) with that name in a compiled schema
        /// </summary>
        public static string GetMessageBody(XmlSchema schema, XmlQualifiedName name)
        {
            // An element name takes precedence; only when no global element has the name is it
            // looked up as a named type, and the sample root then carries that type's name.
            XmlSchemaElement element = schema.Elements[name] as XmlSchemaElement;
            XmlSchemaType type = element != null ? element.ElementSchemaType : schema.SchemaTypes[name] as XmlSchemaType;
            if (type == null)
                throw new Exception(string.Format("'{0}' is neither an element nor a type of the schema", name));

            // The sample is indented and has no XML declaration, so XElement.Parse can read it
            // back in GetMessage. A fresh parents list starts the recursion with no ancestors.
            StringBuilder sb = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(sb, new XmlWriterSettings() { Indent = true, OmitXmlDeclaration = true }))
                WriteSample(writer, name, type, new List<XmlSchemaType>());
            return sb.ToString();
        }

        private static void WriteSample(XmlWriter writer, XmlQualifiedName name, XmlSchemaType type, List<XmlSchemaType> parents)
        {
            writer.WriteStartElement(name.Name, name.Namespace);
            XmlSchemaComplexType complexType = type as XmlSchemaComplexType;
            // Simple types, and complex types with text-only content, get a single sample text
            // value instead of child elements.
            if (complexType == null || complexType.ContentType == XmlSchemaContentType.TextOnly)
            {
                writer.WriteString(SampleValue(type));
            }
            else if (!parents.Contains(type))
            {
                // A type met again below itself is written empty, so recursive types end.
                parents.Add(type);
                // AttributeUses is the compiled attribute list, including attributes from groups
                // and base types. The attributes are written before any child element, as
                // XmlWriter requires.
                foreach (XmlSchemaAttribute attribute in complexType.AttributeUses.Values)
                    writer.WriteAttributeString(attribute.QualifiedName.Name, attribute.QualifiedName.Namespace, SampleValue(attribute.AttributeSchemaType));
                WriteParticle(writer, complexType.ContentTypeParticle, parents);
                // Removing the type after its children makes parents the current path rather than
                // a visited set. Two sibling elements of the same type are therefore both written
                // in full, and only a type nested inside itself is cut short. Example: type Node
                // with a child Node gives <Node><Node/></Node>.
                parents.Remove(type);
            }
            writer.WriteEndElement();
        }

        private static void WriteParticle(XmlWriter writer, XmlSchemaParticle particle, List<XmlSchemaType> parents)
        {
            // Occurrence bounds are never read, so each declared element appears exactly once,
            // whether it is optional or repeated.
            XmlSchemaElement element = particle as XmlSchemaElement;
            // The choice test must come before the general group test, because a choice is also an
            // XmlSchemaGroupBase; sequences and all groups write every item. Any other particle
            // writes nothing: an xs:any wildcard, the empty particle of a type without content, or
            // the null that an empty choice yields.
            if (element != null)
                WriteSample(writer, element.QualifiedName, element.ElementSchemaType, parents);
            else if (particle is XmlSchemaChoice)
                // A choice is shown by its first item.
                WriteParticle(writer, ((XmlSchemaChoice)particle).Items.OfType<XmlSchemaParticle>().FirstOrDefault(), parents);
            else if (particle is XmlSchemaGroupBase)
                foreach (XmlSchemaParticle item in ((XmlSchemaGroupBase)particle).Items)
                    WriteParticle(writer, item, parents);
        }

        private static string SampleValue(XmlSchemaType type)
        {
            // An enumeration shows its first value; others a value of their CLR type.
            XmlSchemaSimpleTypeRestriction restriction = (type is XmlSchemaSimpleType) ? ((XmlSchemaSimpleType)type).Content as XmlSchemaSimpleTypeRestriction : null;
            // Only the first enumeration facet of a direct restriction counts. Lists, unions and
            // restrictions without their own facets fall through to the type-code switch.
            XmlSchemaEnumerationFacet enumeration = restriction == null ? null : restriction.Facets.OfType<XmlSchemaEnumerationFacet>().FirstOrDefault();
            if (enumeration != null)
                return enumeration.Value;
            // Example: xs:int maps to Int32 and gives "0", and xs:boolean gives "false".
            // xs:base64Binary maps to a byte array, whose TypeCode is Object, and gives an empty
            // string. A type with no Datatype is treated as a string.
            switch (Type.GetTypeCode(type.Datatype == null ? typeof(string) : type.Datatype.ValueType))
            {
                case TypeCode.String: return "string";
                case TypeCode.Boolean: return "false";
                case TypeCode.DateTime: return XmlConvert.ToString(DateTime.MinValue, XmlDateTimeSerializationMode.Unspecified);
                case TypeCode.Object: return string.Empty;
                default: return "0";
            }
        }

        /// <summary>
        /// Headers of a Headers document written by MessageHeaderCollection (none for null or empty)
        /// </summary>
        public static List<MessageHeader> LoadXmlHeaders(string headers)
        {
            // ReadXml runs only for non-empty text, so null or empty input gives an empty list
            // rather than a parse error.
            MessageHeaderCollection collection = new MessageHeaderCollection();
            if (!string.IsNullOrEmpty(headers))
                collection.ReadXml(XmlReader.Create(new StringReader(headers)));
            return collection.ToList();
        }

        /// <summary>
        /// Headers document with the header added at its end (a new document for null or empty)
        /// </summary>
        public static string AddXmlHeader(MessageHeader header, string headers)
        {
            // Existing headers text must be well-formed, or XElement.Parse throws. Disposing the
            // writer flushes the header's XML into root as its last child before the whole
            // document is returned as indented text.
            XElement root = string.IsNullOrEmpty(headers) ? new XElement("Headers") : XElement.Parse(headers);
            using (XmlWriter writer = root.CreateWriter())
                header.WriteXml(writer);
            return root.ToString();
        }

        /// <summary>
        /// Compiled set of the stored schema, the stored schemas it imports and those of the headers
        /// </summary>
        public static XmlSchemaSet CreateXmlSchemaSet(LocalRepositoryDataContext context, Guid? schemaId, string ns, string headers)
        {
            // With XmlResolver null, schemaLocation hints are never fetched. Every imported schema
            // must come from the repository through AddSchema, and a missing one makes Compile
            // throw.
            XmlSchemaSet set = new XmlSchemaSet() { XmlResolver = null };
            AddMessageSchemas(context, set, schemaId, ns, headers);
            set.Compile();
            return set;
        }

        private static void AddMessageSchemas(LocalRepositoryDataContext context, XmlSchemaSet set, Guid? schemaId, string ns, string headers)
        {
            // The schema is found by id; ns only feeds the error text. It is added only if the set
            // holds nothing of its namespace yet, so a set shared by several messages never gets
            // the same namespace twice.
            Schema schema = context.Schemas.FirstOrDefault(s => s.id == schemaId);
            if (schema == null)
                throw new Exception(string.Format("The schema '{0}' doesn't exist in the repository", ns));
            if (set.Schemas(schema.@namespace).Count == 0)
                AddSchema(context, set, XmlSchema.Read(schema.schema1.CreateReader(), null), schema.sourceUrl);
            // For each header, the stored schema of its namespace is added, preferring the one
            // whose source URL matches the header's. Namespaces already present, including the
            // body's, are skipped.
            foreach (MessageHeader header in LoadXmlHeaders(headers))
            {
                if (set.Schemas(header.Namespace).Count > 0)
                    continue;
                Schema headerSchema = FindSchema(context, header.Namespace, header.SourceUrl);
                if (headerSchema == null)
                    throw new Exception(string.Format("The schema '{0}' of header '{1}' doesn't exist in the repository", header.Namespace, header.Name));
                AddSchema(context, set, XmlSchema.Read(headerSchema.schema1.CreateReader(), null), headerSchema.sourceUrl);
            }
        }

        /// <summary>
        /// Adds the schema, then the stored schemas of the namespaces it imports that the set lacks
        /// </summary>
        private static void AddSchema(LocalRepositoryDataContext context, XmlSchemaSet set, XmlSchema schema, string sourceUrl)
        {
            // The schema is added before its imports are examined. A cycle such as A importing B
            // importing A therefore stops when B finds A's namespace already in the set.
            set.Add(schema);
            // Only xs:import entries are followed, and imports of the XML Schema namespace itself
            // are skipped.
            foreach (XmlSchemaImport import in schema.Includes.OfType<XmlSchemaImport>())
            {
                if (import.Namespace == XmlSchema.Namespace || set.Schemas(import.Namespace).Count > 0)
                    continue;
                // A namespace missing in the repository is left for the compilation to report.
                Schema imported = FindSchema(context, import.Namespace, sourceUrl);
                if (imported != null)
                    AddSchema(context, set, XmlSchema.Read(imported.schema1.CreateReader(), null), imported.sourceUrl);
            }
        }

        /// <summary>
        /// Stored schema of the namespace, the one from sourceUrl first
        /// </summary>
        private static Schema FindSchema(LocalRepositoryDataContext context, string ns, string sourceUrl)
        {
            // The namespace filter is part of the repository query; after AsEnumerable, OrderBy
            // sorts in memory on a boolean key where false comes first and ties keep their stored
            // order. Example: with stored copies from a and b and sourceUrl b, the copy from b is
            // returned; no copy returns null.
            return context.Schemas.Where(s => s.@namespace == ns).AsEnumerable().OrderBy(s => s.sourceUrl != sourceUrl).FirstOrDefault();
        }

        /// <summary>
        /// Generates and compiles the types of a schema text with the stored schemas it imports
        /// </summary>
        public static Assembly GenerateTypesFromSchema(LocalRepositoryDataContext context, string xml, string ns, string url, LogEventHandler log, SerializerOption option)
        {
            XmlSchemaSet set = new XmlSchemaSet() { XmlResolver = null };
            XmlSchema schema = XmlSchema.Read(new StringReader(xml), null);
            // The parsed text must declare ns as its targetNamespace, or the call throws before
            // anything is added to the set.
            if (schema.TargetNamespace != ns)
                throw new Exception(string.Format("The schema namespace '{0}' and targetNamespace are different", ns));
            AddSchema(context, set, schema, url);
            set.Compile();
            return GenerateTypesFromSchema(set, log, option);
        }

        /// <summary>
        /// Types of the input and output messages of an operation, added to schemaSet when given;
        /// with checkTypes, each message's type must be generated
        /// </summary>
        public static Assembly CreateOperationTypes(LocalRepositoryDataContext context, Guid? inputMessageId, Guid? outputMessageId, LogEventHandler log, XmlSchemaSet schemaSet, bool checkTypes, string operationName, SerializerOption option)
        {
            // A set passed by the caller is filled and compiled in place, so it can be reused
            // after the call. A null input or output id is skipped.
            XmlSchemaSet set = schemaSet ?? new XmlSchemaSet() { XmlResolver = null };
            List<Message> messages = new List<Message>();
            foreach (Guid? id in new Guid?[] { inputMessageId, outputMessageId }.Where(id => id.HasValue))
            {
                Message message = context.Messages.FirstOrDefault(m => m.id == id);
                if (message == null)
                    throw new Exception(string.Format("A message of the operation '{0}' doesn't exist in the repository", operationName));
                // The message's headers are passed as XML text, or null when absent, so header
                // schemas join the body schema in the shared set.
                AddMessageSchemas(context, set, message.schemaId, message.Schema.@namespace, message.headers == null ? null : message.headers.ToString());
                messages.Add(message);
            }
            set.Compile();

            Assembly assembly = GenerateTypesFromSchema(set, log, option);
            // With checkTypes false nothing is checked. With it true, each message needs a
            // generated type named by its schemaType whose serializer attribute carries the schema
            // namespace, or the call throws.
            foreach (Message message in messages)
                if (checkTypes && GetTypeFromAssembly(assembly, message.schemaType, message.Schema.@namespace) == null)
                    throw new Exception(string.Format("Can't create type from message '{0}.{1}' of the operation '{2}'", message.Schema.@namespace, message.schemaType, operationName));
            return assembly;
        }

        /// <summary>
        /// Generates the types of the schemas with the serializer of the option and compiles them in memory
        /// </summary>
        public static Assembly GenerateTypesFromSchema(XmlSchemaSet schemaSet, LogEventHandler log, SerializerOption option)
        {
            // An explicit serializer is used as given, and its failure propagates; only the
            // automatic option falls back.
            if (option.Serializer != SerializerTypes.AutoSerializer)
                return Compile(schemaSet, log, option.Serializer);
            try
            {
                return Compile(schemaSet, log, SerializerTypes.DataContractSerializer);
            }
            catch (Exception ex)
            {
                // Any exception from the data contract attempt, whether an import rejection or a
                // compile error, is logged before the XML serializer is tried. A failure there
                // propagates to the caller.
                Log(log, string.Format("DataContractSerializer failed, {0}", ex.Message));
                return Compile(schemaSet, log, SerializerTypes.XmlSerializer);
            }
        }

        private static Assembly Compile(XmlSchemaSet schemaSet, LogEventHandler log, SerializerTypes serializer)
        {
            Log(log, string.Format("Generating types by {0}", serializer));
            CodeCompileUnit unit;
            if (serializer == SerializerTypes.XmlSerializer)
            {
                XmlSerializerImport import = new XmlSerializerImport();
                import.Import(schemaSet);
                unit = import.CodeCompileUnit;
            }
            else
            {
                XsdDataContractImporter importer = new XsdDataContractImporter();
                importer.Import(schemaSet);
                unit = importer.CodeCompileUnit;
            }

            // The generated code is compiled against only these three framework assemblies and
            // loaded in memory, then returned through CompiledAssembly.
            CompilerParameters parameters = new CompilerParameters(new string[] { "System.dll", "System.Xml.dll", "System.Runtime.Serialization.dll" }) { GenerateInMemory = true };
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromDom(parameters, unit);
            if (results.Errors.HasErrors)
            {
                // Warnings are dropped. The error texts, one per line, are both logged and put
                // into the thrown message, which GenerateTypesFromSchema catches in automatic
                // mode.
                string errors = string.Join(Environment.NewLine, results.Errors.Cast<CompilerError>().Where(e => !e.IsWarning).Select(e => e.ErrorText));
                Log(log, errors);
                throw new Exception(string.Format("Compilation of the types by {0} failed:{1}{2}", serializer, Environment.NewLine, errors));
            }
            Log(log, string.Format("Types generated by {0}:{1}", serializer, Environment.NewLine));
            return results.CompiledAssembly;
        }

        private static void Log(LogEventHandler log, string message)
        {
            // A null handler turns logging off, and events are raised with a null sender.
            if (log != null)
                log(null, new LogEventArgs() { Message = message });
        }

        /// <summary>
        /// Generated type of that name whose serializer attribute names the xml namespace
        /// </summary>
        public static Type GetTypeFromAssembly(Assembly assembly, string type, string ns)
        {
            // Matches on the simple Name and on any attribute with a public string Namespace
            // property equal to ns, such as DataContractAttribute or XmlTypeAttribute, so
            // same-named types in other namespaces are told apart. The first match is returned, or
            // null when nothing matches.
            return assembly.GetTypes().FirstOrDefault(t => t.Name == type && t.GetCustomAttributes(false).Any(a =>
            {
                PropertyInfo property = a.GetType().GetProperty("Namespace", typeof(string));
                return property != null && (string)property.GetValue(a, null) == ns;
            }));
        }

        /// <summary>
        /// Each type of the assembly with its public fields and properties, appended to sb when given
        /// </summary>
        public static string WriteAllTypesInAssembly(Assembly assembly, StringBuilder sb)
        {
            // Output is appended to the given builder, and the builder's whole content, earlier
            // text included, is returned.
            sb = sb ?? new StringBuilder();
            foreach (Type type in assembly.GetTypes().OrderBy(t => t.FullName))
            {
                // Types are listed in FullName order and labelled enum, struct or class;
                // interfaces and delegates also show as class.
                sb.AppendLine(string.Format("{0} {1}", type.IsEnum ? "enum" : type.IsValueType ? "struct" : "class", type.FullName));
                foreach (MemberInfo member in type.GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly).Where(m => m is FieldInfo || m is PropertyInfo))
                {
                    // value__ is the instance field that holds an enum's underlying value, so only
                    // the named constants are printed, by name alone. Members of other types print
                    // as short type name then member name, for example "    Int32 Count".
                    if (type.IsEnum && member.Name == "value__")
                        continue;
                    Type memberType = member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
                    sb.AppendLine(type.IsEnum ? "    " + member.Name : string.Format("    {0} {1}", memberType.Name, member.Name));
                }
            }
            return sb.ToString();
        }
    }
}
