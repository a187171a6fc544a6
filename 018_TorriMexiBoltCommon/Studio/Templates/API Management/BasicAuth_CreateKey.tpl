{
  "apply_policies": [],
  "access_rights": {},
  "basic_auth_data": { "password": "" }
}
